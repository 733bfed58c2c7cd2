/*
 * Maps a state name, matched without regard to case, to the shared event context holding a
 * matching state object.
 */
using System;

namespace LordeTia
{
    public class AssetStateUtil
    {
        public static EventContext DecodeAssetState(String stateName)
        {
            // Enum.Parse throws on a null string or a name not in AssetStates, so callers get an
            // exception rather than null.
            AssetStates stateInEnum = (AssetStates) Enum.Parse(typeof(AssetStates), stateName, true);
            EventContext ctx = null;
            switch(stateInEnum)
            {
                case AssetStates.DUMP:
                    ctx = EventContext.getInstanceAndSetState(new DumpState());
                    break;
                case AssetStates.LOAD:
                    ctx = EventContext.getInstanceAndSetState(new LoadState());
                    break;
                case AssetStates.LOADONLY:
                    ctx = EventContext.getInstanceAndSetState(new LoadTruckState());
                    break;
           }

            // Null when the parsed value matches no case above.
            return ctx;
        }

    }
   

    
}
