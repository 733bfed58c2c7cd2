using System;

namespace LordeTia
{
    /// <summary>
    /// Single shared generator. Each generated event goes to the OnEventGeneration subscribers in
    /// the order they subscribed: FENNODEXController caches it, FENNODEXSyncManager queues it.
    /// </summary>
    public class EventGenerator
    {
        private static EventGenerator eventGenerator;

        public EventHandler<FENNODEXEventArgument> OnEventGeneration { get; set; }

        private EventGenerator()
        {
        }

        public static EventGenerator getInstance()
        {
            return eventGenerator ?? (eventGenerator = new EventGenerator());
        }

        public void GenerateEvent(string eventType, string assetUid)
        {
            IEventBuilder builder = new FENNODEXEventBuilder();
            builder.BuildEvent(eventType, assetUid);
            builder.BuildUserDetails();
            builder.BuildLocationDetails();

            OnEventGeneration?.Invoke(this, new FENNODEXEventArgument(builder.GetFENNODEXEvent()));
        }
    }
}
