using Newtonsoft.Json;
using Xamarin.Forms;

namespace LordeTia
{
    /// <summary>
    /// Signed in with the customers stored: account selection over the stored customer list.
    /// </summary>
    public class LoggedInState : IAppState
    {
        public void onStateChanged(AppStateContext handler)
        {
            handler.setState(AppStateEnum.ACCOUNTSELECTED_STATE);
        }

        public Page getPageToBeDisplayed()
        {
            CustomerList customerList = JsonConvert.DeserializeObject<CustomerList>(new UserDefaultsHandler().getCustomerList());
            return new AccountSelectionPage(customerList.customer);
        }

        public void SetPrevState(AppStateContext handler)
        {
        }
    }
}
