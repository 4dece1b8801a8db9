// Stand-in for the XLabs library, which no registry serves: only the members HowToDraw calls,
// and Register, with which the start hands in the device.
using System;
using System.Collections.Generic;

namespace XLabs.Ioc
{
	public static class Resolver
	{
		static readonly Dictionary<Type, object> registered = new Dictionary<Type, object>();

		public static void Register<T>(T instance)
		{
			registered[typeof(T)] = instance;
		}

		public static T Resolve<T>()
		{
			return (T)registered[typeof(T)];
		}
	}
}

namespace XLabs.Platform.Device
{
	public interface IDevice
	{
		IDisplay Display { get; }
	}

	/// <summary>
	/// The screen's size in inches.
	/// </summary>
	public interface IDisplay
	{
		double ScreenHeightInches();
		double ScreenWidthInches();
	}
}
