/*
 * Registers CustomButtonRenderer as the Android renderer for every Xamarin.Forms Button; it adds
 * no behaviour to the base ButtonRenderer.
 */
using Android.Runtime;
using LordeTia;
using LordeTia.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
[assembly: ExportRenderer(typeof(Button), typeof(CustomButtonRenderer))]

namespace LordeTia.Droid
{
    public class CustomButtonRenderer : ButtonRenderer
    {

        public CustomButtonRenderer()
        { 
        }
    }
}
