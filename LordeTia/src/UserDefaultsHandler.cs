/*
 * Stores and reads app settings through an IUserDefaults implementation resolved from an
 * IDependencyService on every call, each value under one of the key constants declared here.
 * String setters reject null or empty input with NullParameterException, and string getters throw
 * KeyNotFoundException when the stored value is null, so callers must catch it to treat a missing
 * key as absent. Dates are written as invariant-culture "g" text and parsed back with the same
 * culture. Bool and int values pass straight through without checks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace LordeTia
{
    public class UserDefaultsHandler
    {
        /// <summary>
        /// These are the stored key names; renaming one means values already saved under the old
        /// name are no longer read.
        /// </summary>
        public static readonly String REMEMBER_ME_KEY = "REMEMBER_ME_KEY";
        public static readonly String LOGIN_DETAIL_KEY = "LOGIN_DETAIL_KEY";

        public static readonly String CUSTOMER_ID_KEY = "CUSTOMER_ID_KEY";

        public static readonly String APP_STATE_KEY = "APP_STATE_KEY";

        public static readonly String CUSTOMER_LIST_KEY = "CUSTOMER_LIST_KEY";

        public static readonly String PREV_DATETIME_KEY = "PREV_DATETIME_KEY";

        public static readonly String LANGCODE_KEY = "LANGCODE_KEY";

        public static readonly String ASSET_STATE_KEY = "ASSET_STATE_KEY";

        public static readonly String ACCESSTOKEN_EXPIRY_KEY = "ACCESSTOKEN_EXPIRY";

        public static readonly String ON_BOARDING_STATE_KEY = "ON_BOARDING_STATE_KEY";

        /// <summary>
        /// Used as the key for the onboarding-complete flag, not as a stored value.
        /// </summary>
        public static readonly String ON_BOARDING_COMPLETE = "ON_BOARDING_COMPLETE";

        /// <summary>
        /// IUserDefaults is looked up through this on each access rather than kept in a field.
        /// </summary>
        IDependencyService _dependencyService;
        /// <summary>
        /// Uses DependencyWrapper by default; the other overload lets callers supply any
        /// IDependencyService.
        /// </summary>
        public UserDefaultsHandler()
        {
            _dependencyService = new DependencyWrapper();
        }

        public UserDefaultsHandler(IDependencyService dependencyService)
        {
            this._dependencyService = dependencyService;
        }

        /// <summary>
        /// Null or empty IDs are rejected before anything is written, so this method never stores
        /// an empty selection.
        /// </summary>
        public void setCustomerSelection(String customerID)
        {
            if (String.IsNullOrEmpty(customerID))
            {
                throw new NullParameterException(NullParameterException.errorMessage);
            }
            this._dependencyService.Get<IUserDefaults>().setStringPrefrence(CUSTOMER_ID_KEY, customerID);
        }

        /// <summary>
        /// A null preference raises KeyNotFoundException;
        /// AccountSelectionPage.CheckIfCustomerExists catches it and treats it as no selection.
        /// </summary>
        public String getCustomerSelection()
        {
            var customerID = this._dependencyService.Get<IUserDefaults>().getStringPreference(CUSTOMER_ID_KEY);
            if (null == customerID)
            {
                throw new KeyNotFoundException(KeyNotFoundException.error);
            }

            return customerID;
        }

        public void setRememberMe(Boolean rememberMeValue)
        {
            this._dependencyService.Get<IUserDefaults>().setBoolPreference(REMEMBER_ME_KEY, rememberMeValue);
        }

        public Boolean getRememberMe()
        {
            return this._dependencyService.Get<IUserDefaults>().getBoolPreference(REMEMBER_ME_KEY);
        }

        /// <summary>
        /// Takes the login details as already-serialized JSON text; nothing here parses or checks
        /// it beyond the null-or-empty test.
        /// </summary>
        public void setLoginDetails(String userLoginJson)
        {
            if (String.IsNullOrEmpty(userLoginJson))
            {
                throw new NullParameterException(NullParameterException.errorMessage);
            }
            this._dependencyService.Get<IUserDefaults>().setStringPrefrence(LOGIN_DETAIL_KEY, userLoginJson);
        }

        public String getLoginDetail()
        {
            var userLoginJson = this._dependencyService.Get<IUserDefaults>().getStringPreference(LOGIN_DETAIL_KEY);
            if (null == userLoginJson)
            {
                throw new KeyNotFoundException(KeyNotFoundException.error);
            }

            return userLoginJson;
        }
        /// <summary>
        /// Removes only the login-detail key; the remember-me flag and customer data stay.
        /// </summary>
        public void clearLoginDetails()
        {
            this._dependencyService.Get<IUserDefaults>().clearDefaults(LOGIN_DETAIL_KEY);
        }

        public void setAppState(String state)
        {
            if (String.IsNullOrEmpty(state))
            {
                throw new NullParameterException(NullParameterException.errorMessage);
            }
            this._dependencyService.Get<IUserDefaults>().setStringPrefrence(APP_STATE_KEY, state);
        }

        /// <summary>
        /// The invariant "g" pattern keeps date, hours and minutes only, so seconds are dropped:
        /// 14:30:45 is stored as 14:30 and getPrevDate returns 14:30:00; DateTime.Kind is not kept
        /// either.
        /// </summary>
        public void setCurrentDate(DateTime date)
        {
            var strDate = date.ToString("g", CultureInfo.InvariantCulture);
            this._dependencyService.Get<IUserDefaults>().setStringPrefrence(PREV_DATETIME_KEY, strDate);
        }

        public DateTime getPrevDate()
        {
            var date = this._dependencyService.Get<IUserDefaults>().getStringPreference(PREV_DATETIME_KEY);
            if (null == date)
            {
                // Unlike the other getters, this uses the parameterless constructor, so no custom
                // message is attached.
                throw new KeyNotFoundException();
            }

            // Parsing with the same invariant culture that wrote the value keeps month and day
            // order the same whatever the device locale.
            return DateTime.Parse(date, CultureInfo.InvariantCulture);
        }
        
        public String getAppState()
        {
            var state = this._dependencyService.Get<IUserDefaults>().getStringPreference(APP_STATE_KEY);
            if (null == state)
            {
                throw new KeyNotFoundException(KeyNotFoundException.error);
            }

            return state;
        }

        public void setCustomerList(String customerList)
        {
            if (String.IsNullOrEmpty(customerList))
            {
                throw new NullParameterException(NullParameterException.errorMessage);
            }
            this._dependencyService.Get<IUserDefaults>().setStringPrefrence(CUSTOMER_LIST_KEY, customerList);
        }

        /// <summary>
        /// Clears the customer list and the selected customer ID in one call.
        /// </summary>
        public void RemoveCustomerDetails()
        {
            this._dependencyService.Get<IUserDefaults>().clearDefaults(CUSTOMER_LIST_KEY);
            this._dependencyService.Get<IUserDefaults>().clearDefaults(CUSTOMER_ID_KEY);           
        }

        public String getCustomerList()
        {
            var customerList = this._dependencyService.Get<IUserDefaults>().getStringPreference(CUSTOMER_LIST_KEY);
            if (null == customerList)
            {
                throw new KeyNotFoundException(KeyNotFoundException.error);
            }

            return customerList;
        }

        public void SetLanguageCodeString(String langCode)
        {
            if (String.IsNullOrEmpty(langCode))
            {
                throw new NullParameterException(NullParameterException.errorMessage);
            }
            this._dependencyService.Get<IUserDefaults>().setStringPrefrence(LANGCODE_KEY, langCode);
        }

        public String GetLanguageCodeString()
        {
            var langCode = this._dependencyService.Get<IUserDefaults>().getStringPreference(LANGCODE_KEY);
            if (null == langCode)
            {
                throw new KeyNotFoundException(KeyNotFoundException.error);
            }

            return langCode;
        }

        public void SetAssetState(String assetStateDetail)
        {
            if (String.IsNullOrEmpty(assetStateDetail))
            {
                throw new NullParameterException(NullParameterException.errorMessage);
            }
            this._dependencyService.Get<IUserDefaults>().setStringPrefrence(ASSET_STATE_KEY, assetStateDetail);

        }

        public String GetAssetState()
        {
            var assetDetail = this._dependencyService.Get<IUserDefaults>().getStringPreference(ASSET_STATE_KEY);
            if (null == assetDetail)
            {
                throw new KeyNotFoundException(KeyNotFoundException.error);
            }
            return assetDetail;
        }

        /// <summary>
        /// Clears only the asset-state key.
        /// </summary>
        public void RemoveAssetStateDetails()
        {
            this._dependencyService.Get<IUserDefaults>().clearDefaults(ASSET_STATE_KEY);
        }

        public DateTime GetAccessTokenExpiry()
        {
            var accessTokenExpiry = this._dependencyService.Get<IUserDefaults>().getStringPreference(ACCESSTOKEN_EXPIRY_KEY);

            if (null == accessTokenExpiry)
            {
                throw new KeyNotFoundException(KeyNotFoundException.error);
            }

            // Same "g" round trip as getPrevDate, so the returned expiry can be up to a minute
            // earlier than the value passed to SetAccessTokenExpiry.
            return DateTime.Parse(accessTokenExpiry, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Any DateTime, including MinValue, is formatted and stored without a check.
        /// </summary>
        public void SetAccessTokenExpiry(DateTime tokenExpiryDate)
        {
            var expiryDate = tokenExpiryDate.ToString("g", CultureInfo.InvariantCulture);
            this._dependencyService.Get<IUserDefaults>().setStringPrefrence(ACCESSTOKEN_EXPIRY_KEY, expiryDate);
        }

        /// <summary>
        /// Writes true only; nothing here sets the flag back to false.
        /// </summary>
        public void setOnBoardingComplete()
        {
            this._dependencyService.Get<IUserDefaults>().setBoolPreference(UserDefaultsHandler.ON_BOARDING_COMPLETE, true);
        }

        public Boolean IsOnBoardingComplete()
        {
            return this._dependencyService.Get<IUserDefaults>().getBoolPreference(UserDefaultsHandler.ON_BOARDING_COMPLETE);
        }

        /// <summary>
        /// The page index is stored as given, negative values included.
        /// </summary>
        public void setOnBoardingState(int page)
        {

            this._dependencyService.Get<IUserDefaults>().setIntPrefrence(UserDefaultsHandler.ON_BOARDING_STATE_KEY, page);
        }

        public int getOnBoardingState()
        {

            return this._dependencyService.Get<IUserDefaults>().getIntPreference(UserDefaultsHandler.ON_BOARDING_STATE_KEY);
        }

    }        
}
