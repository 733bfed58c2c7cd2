/*
 * Gives app ID, app version and tracking ID strings.
 */
namespace LordeTia
{
    public interface IGAService
    {
        string GetAppID();

        string GetAppVersion();

        string GetTrackingID();
    }
}
