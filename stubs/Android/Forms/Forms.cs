// Stands in for the Xamarin.Forms.Forms class of Xamarin.Forms.Platform.Android: Init puts the Forms
// platform stand-in in place (Device.PlatformServices on the main-thread queue, the device info, the
// system resources provider) and registers the renderers and services that the app's assemblies
// export with [assembly: ExportRenderer] and [assembly: Dependency].
using System;
using System.Reflection;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static Context Context { get; private set; }

		public static bool IsInitialized { get; private set; }

		public static void Init(Context activity, Bundle bundle)
		{
			Context = activity;
			if (IsInitialized)
				return;

			// The app's assemblies are loaded now, so GetAssemblies lists them for the registrar.
			foreach (AssemblyName name in activity.GetType().Assembly.GetReferencedAssemblies())
				Assembly.Load(name);

			Device.PlatformServices = new AndroidPlatformServices();
			Device.Info = new AndroidDeviceInfo();
			Device.SetIdiom(TargetIdiom.Phone);
			DependencyService.Register<ISystemResourcesProvider, ResourcesProvider>();
			Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
			IsInitialized = true;
		}
	}
}
