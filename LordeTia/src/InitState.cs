/*
 * The first app state. Moving forward goes to signed in, and going back does nothing because no
 * earlier state exists.
 */
using Xamarin.Forms;

namespace LordeTia
{
    /// <summary>
    /// Nobody signed in: the sign-in page.
    /// </summary>
    public class InitState : IAppState
    {
        public void onStateChanged(AppStateContext handler)
        {
            handler.setState(AppStateEnum.LOGGEDIN_STATE);
        }

        public Page getPageToBeDisplayed()
        {
            return new LoginPage();
        }

        public void SetPrevState(AppStateContext handler)
        {
        }
    }
}
