namespace LordeTia
{
    /// <summary>
    /// Builds a FENNODEXEvent in steps, read back through GetFENNODEXEvent.
    /// </summary>
    public interface IEventBuilder
    {
        void BuildEvent(string eventType, string assetID);
        void BuildUserDetails();
        void BuildLocationDetails();
        FENNODEXEvent GetFENNODEXEvent();
    }
}
