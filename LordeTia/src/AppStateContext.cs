/*
 * Maps each AppStateEnum value to a fresh IAppState object; those state objects call setState back
 * on this context to move forward or back, and AppStateTrackerProxy reads the stored name on the
 * next start.
 */
namespace LordeTia
{
    /// <summary>
    /// Holds the current IAppState. Every change is stored through UserDefaultsHandler under the
    /// AppStateEnum name, so the next start opens the same page.
    /// </summary>
    public class AppStateContext
    {
        AppStateEnum stateEnum;
        IAppState state;

        public AppStateContext(AppStateEnum stateEnum)
        {
            // Going through setState means the starting state is stored as well.
            setState(stateEnum);
        }

        public IAppState getState()
        {
            return state;
        }

        public AppStateEnum getStateEnum()
        {
            return stateEnum;
        }

        public void setState(AppStateEnum stateEnum)
        {
            this.stateEnum = stateEnum;
            switch (stateEnum)
            {
                case AppStateEnum.LOGGEDIN_STATE:
                    state = new LoggedInState();
                    break;
                case AppStateEnum.ACCOUNTSELECTED_STATE:
                    state = new AccountSelectedState();
                    break;
                case AppStateEnum.ASSET_DOWNLOADED_STATE:
                    state = new AssetDownloadedState();
                    break;
                // Any value not named above, INIT_STATE included, gets an InitState.
                default:
                    state = new InitState();
                    break;
            }
            // Stored as the enum name, e.g. "LOGGEDIN_STATE", which Enum.Parse turns back into the
            // value.
            new UserDefaultsHandler().setAppState(stateEnum.ToString());
        }
    }
}
