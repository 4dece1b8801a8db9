// Stand-in phone: what a phone platform gives Xamarin.Forms (main thread, timers, font sizes,
// opening an address, system resources) and the device with a fixed screen, for a terminal.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using XLabs.Platform.Device;

[assembly: Dependency(typeof(Phone.SystemResources))]

namespace Phone
{
	public class PlatformServices : IPlatformServices
	{
		/// <summary>
		/// The main thread's queue: the text screen runs each action in turn.
		/// </summary>
		public readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

		/// <summary>
		/// Sets up Xamarin.Forms on the stand-in phone, in Forms.Init's place.
		/// </summary>
		public static void Init()
		{
			Device.PlatformServices = new PlatformServices();
		}

		public bool IsInvokeRequired => false;

		public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

		public string RuntimePlatform => "Terminal";

		public void BeginInvokeOnMainThread(Action action) => Work.Add(action);

		public void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			Task.Delay(interval).ContinueWith(_ => BeginInvokeOnMainThread(() =>
			{
				if (callback())
					StartTimer(interval, callback);
			}));
		}

		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
		{
			return new double[] { 14, 10, 12, 16, 20, 16, 14, 24, 18, 12 }[(int)size];
		}

		public void OpenUriAction(Uri uri) => Console.WriteLine("Opening " + uri.OriginalString);

		public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

		public string GetHash(string input) => throw new NotSupportedException();

		public string GetMD5Hash(string input) => throw new NotSupportedException();

		public Ticker CreateTicker() => throw new NotSupportedException();

		public Color GetNamedColor(string name) => throw new NotSupportedException();

		public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

		public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

		public void QuitApplication() => throw new NotSupportedException();

		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
	}

	public class SystemResources : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources() => new ResourceDictionary();
	}

	/// <summary>
	/// A phone with a 4 in tall, 2.5 in wide screen.
	/// </summary>
	public class PhoneDevice : IDevice, IDisplay
	{
		public IDisplay Display => this;

		public double ScreenHeightInches() => 4;

		public double ScreenWidthInches() => 2.5;
	}
}
