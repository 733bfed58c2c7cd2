// Stands in for Android.App.Application: the app's own context, there before any activity.
namespace Android.App
{
	public class Application : Android.Content.Context
	{
		internal static readonly Application Instance = new Application();

		Application()
		{
		}

		public static Android.Content.Context Context
		{
			get { return Instance; }
		}
	}
}
