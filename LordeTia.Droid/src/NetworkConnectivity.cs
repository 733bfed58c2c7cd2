/*
 * Reports whether the device has an active network that is connected, using the application
 * context captured at construction. A null active network counts as not connected.
 */
using Android.Net;
[assembly: Xamarin.Forms.Dependency(typeof(LordeTia.Droid.NetworkConnectivity))]
namespace LordeTia.Droid
{
    public class NetworkConnectivity : INetworkConnectivity
    {
        Android.Content.Context context;

        public NetworkConnectivity()
        {
            context = Android.App.Application.Context;
        }
        public bool isNetworkConnected()
        {
            ConnectivityManager cm = (ConnectivityManager)context.GetSystemService(Android.Content.Context.ConnectivityService);
            NetworkInfo activeNetwork = cm.ActiveNetworkInfo;
            return activeNetwork != null && activeNetwork.IsConnected;
        }
    }
}
