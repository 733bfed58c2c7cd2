using SQLite.Net.Attributes;

namespace LordeTia
{
    /// <summary>
    /// One recorded load or dump, cached in its own table until the server accepts it. EventTime
    /// is local time written with StringConstants.EventDateTimeFormat.
    /// </summary>
    public class FENNODEXEvent
    {
        [PrimaryKey, AutoIncrement]
        public int EventID { get; set; }

        public string AssetUID { get; set; }

        public string EventType { get; set; }

        public string EventTime { get; set; }

        public string UserUID { get; set; }

        public string CustomerUID { get; set; }

        public string DeviceID { get; set; }

        public string Latitude { get; set; }

        public string Longitude { get; set; }

        public FENNODEXEvent()
        {
        }
    }
}
