/*
 * The load step of the load-and-dump cycle. Confirming it leaves the count unchanged, because
 * AssetEventPage raises the count only for dumps and truck loads.
 */
using LordeTia.Language;

namespace LordeTia
{
    /// <summary>
    /// Loading a load-and-dump machine; the next step is the dump.
    /// </summary>
    public class LoadState : AssetActionState
    {
        public void performOperation(EventContext handler)
        {
            // A confirmed load leads to the dump, and confirming the dump returns a new LoadState,
            // so the two alternate.
            handler.setState(new DumpState());
        }

        public string getStateLabel()
        {
            return AppLanguageResources.LOADSTATEINDICATOR;
        }

        public string getStateColor()
        {
            return UIConstants.RedColor;
        }

        public string getIntermediateMessage()
        {
            return AppLanguageResources.LOADINTERMEDIATEMSG;
        }

        public string getIntermediateBtnText()
        {
            return AppLanguageResources.LOADEDSTATEINDICATOR;
        }

        public string GetAssetStateEnum()
        {
            // LOAD is also the first state AssetEventPage decodes when an asset that is not load
            // only has nothing saved.
            return AssetStates.LOAD.ToString();
        }

        public AnalyticsEventConstants.AnalyticsEventAction getAnalyticEventName()
        {
            return AnalyticsEventConstants.AnalyticsEventAction.Load;
        }
    }
}
