/*
 * Registers CustomContentPageRenderer as the Android renderer for every ContentPage; its
 * OnElementChanged override only calls the base, so pages render as with the default PageRenderer.
 */
using Android.App;
using LordeTia;
using LordeTia.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
[assembly: ExportRenderer(typeof(ContentPage), typeof(CustomContentPageRenderer))]

namespace LordeTia.Droid
{
    public class CustomContentPageRenderer : PageRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);
        }
    }
}
