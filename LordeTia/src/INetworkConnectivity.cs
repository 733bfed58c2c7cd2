/*
 * Tells whether the device currently has network connectivity.
 */
namespace LordeTia
{
    public interface INetworkConnectivity
    {
        bool isNetworkConnected();
    }
}
