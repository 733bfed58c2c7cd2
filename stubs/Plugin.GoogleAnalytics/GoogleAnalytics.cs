// Stands in for Plugin.GoogleAnalytics' GoogleAnalytics: a plain stand-in of the analytics
// service that writes each hit as one line on standard output ("GA event Login/Sign In/Click",
// "GA event Login/Sign In/Success/1", "GA view Login").
using System;
using Plugin.GoogleAnalytics.Abstractions;

namespace Plugin.GoogleAnalytics
{
    public sealed class GoogleAnalytics
    {
        public static GoogleAnalytics Current { get; } = new GoogleAnalytics();

        public TrackerConfig Config { get; } = new TrackerConfig();

        public ITracker Tracker { get; private set; }

        public void InitTracker()
        {
            Tracker = new ConsoleTracker();
        }

        private class ConsoleTracker : ITracker
        {
            public void SendEvent(string category, string action, string label)
            {
                Console.WriteLine("GA event " + category + "/" + action + "/" + label);
            }

            public void SendEvent(string category, string action, string label, long value)
            {
                Console.WriteLine("GA event " + category + "/" + action + "/" + label + "/" + value);
            }

            public void SendView(string screenName)
            {
                Console.WriteLine("GA view " + screenName);
            }
        }
    }
}
