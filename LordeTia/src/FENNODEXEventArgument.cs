using System;

namespace LordeTia
{
    /// <summary>
    /// Carries the event that EventGenerator has just built.
    /// </summary>
    public class FENNODEXEventArgument : EventArgs
    {
        public FENNODEXEvent eventGenerated;

        public FENNODEXEventArgument(FENNODEXEvent eventGenerated)
        {
            this.eventGenerated = eventGenerated;
        }
    }
}
