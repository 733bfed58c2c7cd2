namespace LordeTia
{
    /// <summary>
    /// One state of an asset's load and dump cycle; each implementation supplies its own labels,
    /// colour and analytics name.
    /// </summary>
    public interface AssetActionState
    {
        //What to show on button click for intermediate pages
        /// <summary>
        /// sets the handler to the next state, state of asset object handled by improvised pages
        /// </summary>
        void performOperation(EventContext handler);
        string getStateLabel();
        string getStateColor();
        string getIntermediateMessage();
        string getIntermediateBtnText();
        string GetAssetStateEnum();
        AnalyticsEventConstants.AnalyticsEventAction getAnalyticEventName();
    }


    /// <summary>
    /// Pairs an asset uid with its state held as a string.
    /// </summary>
    public struct AssetStateDetails
    {
        public string assetUid;
        public string assetState;
    }

    public enum AssetStates
    {
        LOADONLY, LOAD, DUMP
    }


}
