using System;
using System.IO;
using Xamarin.Forms;

[assembly: Dependency(typeof(HowToDraw.Terminal.AssetLoader))]
[assembly: Dependency(typeof(HowToDraw.Terminal.StoreFunctions))]

namespace HowToDraw.Terminal
{
	/// <summary>
	/// Reads the bundled data and pictures from Assets/ beside the program.
	/// </summary>
	public class AssetLoader : FileLoader
	{
		static string Asset(string path) => Path.Combine(AppContext.BaseDirectory, "Assets", path);

		public string LoadFileAsText(string path) => File.ReadAllText(Asset(path));

		public byte[] LoadIconImage(int id) => File.ReadAllBytes(Asset($"icon{id}.png"));

		public byte[] LoadLessonStepImage(int lessonID, int step) => File.ReadAllBytes(Asset($"lessons/{lessonID}/{step}.png"));
	}

	public class StoreFunctions : NativeFunctions
	{
		/// <summary>
		/// Opens the app's page in the store, where the user rates it.
		/// </summary>
		public void rateApp()
		{
			Device.OpenUri(new Uri("market://details?id=howtodraw"));
		}
	}
}
