/*
 * Gives the device latitude and longitude as strings.
 */
namespace LordeTia
{
    public interface ILocationModule
    {
        string GetLatitude();

        string GetLongitude();
    }
}
