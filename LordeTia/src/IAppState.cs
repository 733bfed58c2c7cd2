using Xamarin.Forms;

namespace LordeTia
{
   /// <summary>
   /// A screen-level app state that knows its page and how to move the context.
   /// </summary>
   public interface IAppState
    {
        /// <summary>
        /// sets the handler to the next state, what to show
        /// </summary>
        void onStateChanged(AppStateContext handler);
        /// <summary>
        /// Which page to show
        /// </summary>
        Page getPageToBeDisplayed();
        /// <summary>
        /// set's the previous state of handler
        /// </summary>

        void SetPrevState(AppStateContext handler);
        
        
    }
}
