using Xamarin.Forms;

namespace LordeTia
{
    /// <summary>
    /// A customer is chosen and its assets are being fetched: the asset list, which fetches them
    /// again when none are stored.
    /// </summary>
    public class AccountSelectedState : IAppState
    {
        public void onStateChanged(AppStateContext handler)
        {
            handler.setState(AppStateEnum.ASSET_DOWNLOADED_STATE);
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
