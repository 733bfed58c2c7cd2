/*
 * Navigation page that, whenever an AssetListPage is popped, tells the app state tracker to go
 * back to its previous state.
 */
using Xamarin.Forms;

namespace LordeTia
{
    public class CustomNavigationPage : NavigationPage
    {
        public CustomNavigationPage(Page rootPage) : base(rootPage)
        {
            this.Popped += (object sender, NavigationEventArgs navigationEventArgs) =>
            {
                if(navigationEventArgs.Page.GetType() ==  typeof(AssetListPage))
                {
                    AppStateTrackerProxy.SetPrevState();
                }
            };
        }

    }
}
