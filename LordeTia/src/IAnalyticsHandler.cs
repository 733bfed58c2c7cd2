/*
 * Analytics contract for initializing, sending events and reporting screen names.
 */
namespace LordeTia
{
    public interface IAnalyticsHandler
    {
        void initialize();
        void send(AnalyticEvent analyticEvent);
        void sendActiveScreenName(string screenName);
    }
}
