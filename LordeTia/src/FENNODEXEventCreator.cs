using System;
using System.Collections.Generic;
using System.Globalization;

namespace LordeTia
{
    /// <summary>
    /// Turns cached events into the body of the events call: a JSON array with one ServerEvent
    /// per event, in the same order, its time in UTC.
    /// </summary>
    public static class FENNODEXEventCreator
    {
        private static readonly string ServerDateTimeFormat = "yyyy-MM-dd'T'HH:mm:ss.ff'Z'";

        /// <summary>
        /// StringConstants.EventDateTimeFormat, and the same with a closing literal Z, as events
        /// cached by earlier versions were written.
        /// </summary>
        private static readonly string[] EventTimeParseFormats = { StringConstants.EventDateTimeFormat, "yyyy-MM-ddTHH:mm:ss.ffzzz'Z'" };

        public static List<ServerEvent> GetEventsInServerFormat(List<FENNODEXEvent> events)
        {
            List<ServerEvent> serverEvents = new List<ServerEvent>();
            foreach (FENNODEXEvent fennodexEvent in events)
            {
                serverEvents.Add(new ServerEvent
                {
                    AssetUID = fennodexEvent.AssetUID,
                    EventType = fennodexEvent.EventType,
                    EventTime = DateTimeOffset.ParseExact(fennodexEvent.EventTime, EventTimeParseFormats, CultureInfo.InvariantCulture, DateTimeStyles.None)
                                              .UtcDateTime.ToString(ServerDateTimeFormat, CultureInfo.InvariantCulture),
                    UserUID = fennodexEvent.UserUID,
                    CustomerUID = fennodexEvent.CustomerUID,
                    DeviceID = fennodexEvent.DeviceID,
                    Latitude = fennodexEvent.Latitude,
                    Longitude = fennodexEvent.Longitude
                });
            }
            return serverEvents;
        }
    }

    /// <summary>
    /// One event as the server reads it.
    /// </summary>
    public class ServerEvent
    {
        public string AssetUID { get; set; }
        public string EventType { get; set; }
        public string EventTime { get; set; }
        public string UserUID { get; set; }
        public string CustomerUID { get; set; }
        public string DeviceID { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
    }
}
