// Stands in for Plugin.GoogleAnalytics' abstractions: the tracker settings and the tracker.
namespace Plugin.GoogleAnalytics.Abstractions
{
    public class TrackerConfig
    {
        public string TrackingId { get; set; }

        public string AppId { get; set; }

        public string AppName { get; set; }

        public string AppVersion { get; set; }

        public bool AutoTrackNetworkConnectivity { get; set; }
    }

    public interface ITracker
    {
        void SendEvent(string category, string action, string label);

        void SendEvent(string category, string action, string label, long value);

        void SendView(string screenName);
    }
}
