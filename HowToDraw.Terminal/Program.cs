using Phone;
using XLabs.Ioc;
using XLabs.Platform.Device;

namespace HowToDraw.Terminal
{
	/// <summary>
	/// The platform project for a terminal: starts the app on the stand-in phone, as a platform's
	/// main activity does on a phone.
	/// </summary>
	public static class Program
	{
		public static void Setup()
		{
			PlatformServices.Init();
			Resolver.Register<IDevice>(new PhoneDevice());
		}

		static void Main()
		{
			Setup();
			new Screen(new App()).Run();
		}
	}
}
