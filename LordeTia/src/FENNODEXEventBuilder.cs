using System;
using System.Globalization;
using Xamarin.Forms;

namespace LordeTia
{
    /// <summary>
    /// Fills a FENNODEXEvent from the stored user and customer selection and from the device's
    /// id and location. BuildEvent starts a new event, so it comes first.
    /// </summary>
    public class FENNODEXEventBuilder : IEventBuilder
    {
        FENNODEXEvent fennodexEvent;

        public void BuildEvent(string eventType, string assetID)
        {
            fennodexEvent = new FENNODEXEvent();
            fennodexEvent.AssetUID = assetID;
            fennodexEvent.EventType = eventType;
            fennodexEvent.EventTime = DateTime.Now.ToString(StringConstants.EventDateTimeFormat, CultureInfo.InvariantCulture);
        }

        public void BuildUserDetails()
        {
            UserDetail userDetail = new DBTansactionHandler().GetUserDetail();
            // GetUserDetail gives null when no user is stored; the event then has no user.
            if (userDetail != null)
            {
                fennodexEvent.UserUID = userDetail.uuid;
            }
            fennodexEvent.CustomerUID = new UserDefaultsHandler().getCustomerSelection();
            fennodexEvent.DeviceID = DependencyService.Get<IDeviceDetails>().GetDeviceID();
        }

        public void BuildLocationDetails()
        {
            ILocationModule locationModule = DependencyService.Get<ILocationModule>();
            // Both are null when the device has no location fix.
            fennodexEvent.Latitude = locationModule.GetLatitude();
            fennodexEvent.Longitude = locationModule.GetLongitude();
        }

        public FENNODEXEvent GetFENNODEXEvent()
        {
            return fennodexEvent;
        }
    }
}
