using LordeTia.Language;

namespace LordeTia
{
    /// <summary>
    /// A load-only machine loading a truck; each load is a whole cycle, so the state stays.
    /// </summary>
    public class LoadTruckState : AssetActionState
    {
        public void performOperation(EventContext handler)
        {
            handler.setState(new LoadTruckState());
        }

        public string getStateLabel()
        {
            return AppLanguageResources.LOADTRUCKSTATEINDICATOR;
        }

        public string getStateColor()
        {
            return UIConstants.RedColor;
        }

        /// <summary>
        /// The resources have no truck-loading message of their own, so the load one is shown.
        /// </summary>
        public string getIntermediateMessage()
        {
            return AppLanguageResources.LOADINTERMEDIATEMSG;
        }

        public string getIntermediateBtnText()
        {
            return AppLanguageResources.LOADEDTRUCKSTATEINDICATOR;
        }

        public string GetAssetStateEnum()
        {
            return AssetStates.LOADONLY.ToString();
        }

        public AnalyticsEventConstants.AnalyticsEventAction getAnalyticEventName()
        {
            return AnalyticsEventConstants.AnalyticsEventAction.LoadTruck;
        }
    }
}
