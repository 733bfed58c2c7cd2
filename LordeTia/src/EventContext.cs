namespace LordeTia
{
    /// <summary>
    /// Holds an asset's current AssetActionState; performOperation moves it on.
    /// </summary>
    public class EventContext
    {
        AssetActionState state;

        private EventContext()
        {
        }

        /// <summary>
        /// A new context each call, so two assets never share one.
        /// </summary>
        public static EventContext getInstanceAndSetState(AssetActionState state)
        {
            EventContext ctx = new EventContext();
            ctx.setState(state);
            return ctx;
        }

        public AssetActionState getState()
        {
            return state;
        }

        public void setState(AssetActionState state)
        {
            this.state = state;
        }
    }
}
