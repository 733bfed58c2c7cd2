/*
 * Gives a device identifier as a string.
 */
namespace LordeTia
{
    public interface IDeviceDetails
    {
        string GetDeviceID();
    }
}
