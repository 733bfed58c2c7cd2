using Xamarin.Forms;

namespace LordeTia
{
    /// <summary>
    /// Restores the previous app state whenever an asset list page is popped off the stack.
    /// </summary>
    public class CustomNavigationPage : NavigationPage
    {
        public CustomNavigationPage(Page ContentPage) : base(ContentPage)
        {
            this.Popped += (object sender, NavigationEventArgs navigationEvntAgr) =>
            {
                if(navigationEvntAgr.Page.GetType() ==  typeof(AssetListPage))
                {
                    AppStateTrackerProxy.SetPrevState();
                }
            };
        }

    }
}
