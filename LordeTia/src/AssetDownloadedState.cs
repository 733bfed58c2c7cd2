using Xamarin.Forms;

namespace LordeTia
{
    /// <summary>
    /// The chosen customer's assets are stored: the asset list. This is the last state, so a
    /// change leaves it here.
    /// </summary>
    public class AssetDownloadedState : IAppState
    {
        public void onStateChanged(AppStateContext handler)
        {
        }

        public Page getPageToBeDisplayed()
        {
            return new AssetListPage();
        }

        public void SetPrevState(AppStateContext handler)
        {
            handler.setState(AppStateEnum.LOGGEDIN_STATE);
        }
    }
}
