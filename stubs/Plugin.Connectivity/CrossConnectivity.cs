// Stands in for Xam.Plugin.Connectivity's CrossConnectivity: it reports the stand-in device's
// network, which the Android stand-in passes in through OnNetworkChanged. Connected until told
// otherwise.
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        private static readonly DeviceConnectivity current = new DeviceConnectivity();

        public static IConnectivity Current
        {
            get { return current; }
        }

        // Called by the Android stand-in when the device's network goes on or off.
        public static void OnNetworkChanged(bool isConnected)
        {
            current.SetConnected(isConnected);
        }

        private class DeviceConnectivity : IConnectivity
        {
            private volatile bool isConnected = true;

            public bool IsConnected
            {
                get { return isConnected; }
            }

            public event ConnectivityChangedEventHandler ConnectivityChanged;

            public void SetConnected(bool value)
            {
                if (isConnected == value) {
                    return;
                }
                isConnected = value;
                ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = value });
            }
        }
    }
}
