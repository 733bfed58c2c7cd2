/*
 * One step of the per-asset cycle held in EventContext. AssetEventPage shows its label and colour
 * on the action button, and its message and button text after the hold. It calls performOperation
 * when the step is confirmed.
 */
using LordeTia.Language;

namespace LordeTia
{
    /// <summary>
    /// Dumping a loaded machine, which ends a cycle; the next step is the load again.
    /// </summary>
    public class DumpState : AssetActionState
    {
        public void performOperation(EventContext handler)
        {
            // A new LoadState each time; the states hold no data, so nothing carries over from the
            // dump.
            handler.setState(new LoadState());
        }

        public string getStateLabel()
        {
            return AppLanguageResources.DUMPSTATEINDICATOR;
        }

        public string getStateColor()
        {
            return UIConstants.BlueColor;
        }

        public string getIntermediateMessage()
        {
            return AppLanguageResources.DUMPINTERMEDIATEMSG;
        }

        public string getIntermediateBtnText()
        {
            return AppLanguageResources.DUMPEDSTATEINDICATOR;
        }

        public string GetAssetStateEnum()
        {
            // AssetEventPage saves this string as the asset's state and sends it as the event
            // type.
            return AssetStates.DUMP.ToString();
        }

        public AnalyticsEventConstants.AnalyticsEventAction getAnalyticEventName()
        {
            return AnalyticsEventConstants.AnalyticsEventAction.Dump;
        }
    }
}
