using System;
using Xamarin.Forms;

namespace LordeTia
{
    /// <summary>
    /// One shared AppStateContext, read back from the stored state on first use (INIT_STATE when
    /// none is stored). The on... calls only move the state forward, so a repeated call leaves it
    /// where it is.
    /// </summary>
    public static class AppStateTrackerProxy
    {
        private static AppStateContext context;

        private static AppStateContext getContext()
        {
            if (context == null)
            {
                AppStateEnum stateEnum = AppStateEnum.INIT_STATE;
                try
                {
                    stateEnum = (AppStateEnum)Enum.Parse(typeof(AppStateEnum), new UserDefaultsHandler().getAppState());
                }
                catch (KeyNotFoundException)
                {
                    //Nothing stored yet. The app starts at sign in.
                }
                context = new AppStateContext(stateEnum);
            }
            return context;
        }

        public static Page getDisplayPage()
        {
            return getContext().getState().getPageToBeDisplayed();
        }

        public static void SetPrevState()
        {
            getContext().getState().SetPrevState(getContext());
        }

        public static void onLoginAndCustomerRetrievalSuccessful()
        {
            moveToState(AppStateEnum.LOGGEDIN_STATE);
        }

        public static void onAccountSelected()
        {
            moveToState(AppStateEnum.ACCOUNTSELECTED_STATE);
        }

        public static void onAssetRetrievalSuccessful()
        {
            moveToState(AppStateEnum.ASSET_DOWNLOADED_STATE);
        }

        /// <summary>
        /// Back to INIT_STATE, as on logout.
        /// </summary>
        public static void ResetState()
        {
            getContext().setState(AppStateEnum.INIT_STATE);
        }

        private static void moveToState(AppStateEnum targetState)
        {
            while (getContext().getStateEnum() < targetState)
            {
                getContext().getState().onStateChanged(getContext());
            }
        }
    }
}
