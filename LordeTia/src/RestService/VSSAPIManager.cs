/*
 * Wraps an IRestService with access-token lifetime handling and error reporting. Login stores the
 * token's expiry in user defaults. Later calls go through GetValidAccessToken, which treats the
 * token as usable while that expiry is more than 60 seconds away. Otherwise it gets a new token
 * from the stored refresh token and saves the new user detail and expiry. The token itself is then
 * read from the stored user-detail row. getUserDetails, getCustomerList and getAssetList catch
 * failures and post a message through MessagingCenter instead of throwing. SendEventToServer and
 * GetNewAccessToken let exceptions reach the caller.
 */
using System;
using System.Threading.Tasks;
using LordeTia.RestService;
using Xamarin.Forms;
using System.Collections.Generic;
using Newtonsoft.Json;
using Plugin.Connectivity;

namespace LordeTia.RestService
{
    public class VSSAPIManager
    {
        /// <summary>
        /// Backend calls go to this service; this class adds token checks and error reporting
        /// around them.
        /// </summary>
        IRestService restService;

        public VSSAPIManager(IRestService service)
        {
            this.restService = service;
        }

        public async Task<UserDetail> getUserDetails(string email, string password)
        {
            UserDetail userDetail = null;
            try
            {
                userDetail = await restService.getUserDetails(email, password);
                // Only the expiry is recorded here, and only when the response carries expires_in;
                // this call does not write the user detail to the database.
                if(userDetail != null && userDetail.expires_in != null)
                {
                    SaveAccessTokenAndExpiry(userDetail.expires_in); //save access token time expiry and noted centrally when login
                }
                            
            } catch(Exception e)
            {
                // Failures are reported to listeners and not rethrown, so the caller gets null if
                // the request itself threw.
                handleExceptions(e, UserInformationRetrievalUnsuccessfulException.UserInfoError);
            }
            return userDetail;
        }

        public async Task<CustomerList> getCustomerList()
        {
            CustomerList customerList = null;
            try
            {
                string accessToken = await GetValidAccessToken();
                if(accessToken != null)
                {
                    customerList = await restService.getCustomerList(accessToken);
                } else
                {
                    // Throwing here sends a missing token through the same catch and default
                    // message as a failed request.
                    throw new AccessTokenRetrievalException(); 
                }
            } catch (Exception e)
            {
                handleExceptions(e, CustomerRetrievalUnsuccessfulException.customerRetrievalError);
            }

            return customerList;         
        }

        /// <summary>
        /// For app exceptions other than ResponseUnsuccesfulException and
        /// AccessTokenRetrievalException the exception's own message is used. Those two and every
        /// non-app exception get the caller's default message.
        /// </summary>
        private void handleExceptions(Exception e, string defaultErrorMsg)
        {
            string errorMessage = defaultErrorMsg; //By default

            if(e is FENNODEXOperatorAppException)
            {
                if(e is ResponseUnsuccesfulException || e is AccessTokenRetrievalException) { //Use default
                    errorMessage = defaultErrorMsg;
                } else { //Use custom messages coming
                    errorMessage = ((FENNODEXOperatorAppException)e).GetMessage();
                }

            }

            // Subscribers to errorTitle from this sender receive the chosen message text.
            MessagingCenter.Send(this, StringConstants.errorTitle, errorMessage); //Send error title to popup
        }

        public async Task<List<Asset>> getAssetList(string customerUid)
        {
            List<Asset> assetList = null;
            try
            {
                string accessToken = await GetValidAccessToken();
                if (accessToken != null)
                {
                    assetList = await restService.getAssetList(customerUid, accessToken);
                }
                else
                {
                    throw new AccessTokenRetrievalException();
                }
            } catch (Exception e)
            {
                handleExceptions(e, AssetRetrievalUnsuccessfulException.assetListEmptyError);
            }

            return assetList;                
        }

        /// <summary>
        /// Reads the stored user detail and swaps its refresh token for a new access token. It then
        /// replaces the stored row and expiry. A missing stored user or a DatabaseException becomes
        /// AccessTokenRetrievalException; other errors propagate.
        /// </summary>
        public async Task<UserDetail> GetNewAccessToken()
        {
            UserDetail userDetail;
            try
            {
                userDetail = new DBTansactionHandler().GetUserDetail();
                if(userDetail != null)
                { 
                    userDetail = await restService.getAccessTokenFromRefreshToken(userDetail);

                    if (userDetail != null && userDetail.expires_in != null)
                    {
                        SaveAccessTokenAndExpiry(userDetail.expires_in, userDetail); //save/update access token time expiry, adduserDetail
                    }
                } else
                {
                    throw new AccessTokenRetrievalException(); //Userdetails not found
                }

            } catch (DatabaseException e)
            {
                throw new AccessTokenRetrievalException(); //Userdetails not found
            }
            return userDetail;
        }

        /// <summary>
        /// Errors here are not caught, so callers must handle AccessTokenRetrievalException and
        /// service failures themselves.
        /// </summary>
        public async Task<bool> SendEventToServer(string json)
        {
            bool isSuccess = false;
            string accessToken = await GetValidAccessToken();
            if(accessToken != null)
            {
                isSuccess = await restService.sendEventToServer(json, accessToken);
            } else
            {
                throw new AccessTokenRetrievalException();
            }

            return isSuccess;
        }

        /// <summary>
        /// Returns true when the saved expiry is more than 60 seconds ahead. Otherwise it attempts
        /// a refresh and returns whether a user detail came back.
        /// </summary>
        async Task<bool> CheckAndHandleAccessTokenExpiry()
        {
            bool isTokenValid = false;
            UserDefaultsHandler userDefaults = new UserDefaultsHandler();
            try
            {
                DateTime accesTokenExpiry = userDefaults.GetAccessTokenExpiry();
                // Example: with expires_in "3600" saved at login, the token counts as valid for
                // about 3540 seconds; after that a refresh is tried.
                isTokenValid = accesTokenExpiry.CompareTo(DateTime.Now.AddSeconds(60)) > 0; //compare expiring in 1 minutes
                if(!isTokenValid)
                {
                    isTokenValid = await GetNewAccessToken() != null;
                }

            } catch (KeyNotFoundException e)
            {
                // A missing or unparsable stored expiry is treated as no obtainable token.
                throw new AccessTokenRetrievalException();
            } catch (JsonSerializationException e)
            {
                throw new AccessTokenRetrievalException();
            }

            return isTokenValid;
        }

        void SaveAccessTokenAndExpiry(string expiryTimeInSecs, UserDetail userDetail = null)
        {
            if (expiryTimeInSecs != null) 
            {
                DateTime expiryTime = DateTime.Now.AddSeconds(Convert.ToDouble(expiryTimeInSecs));
                UserDefaultsHandler userDefaults = new UserDefaultsHandler();
                userDefaults.SetAccessTokenExpiry(expiryTime);
            }
            if (userDetail != null) {
                ClearIfUserDetailsExist();
                new DBTansactionHandler().AddUserDetail(userDetail);
            }
        }

        /// <summary>
        /// Clears the whole UserDetail table when any row exists, leaving room for a single new
        /// row.
        /// </summary>
        public void ClearIfUserDetailsExist()
        {
            DBTansactionHandler dbTransactionhandler = new DBTansactionHandler();
            UserDetail previousUserDetail = dbTransactionhandler.GetUserDetail();
            if (previousUserDetail != null)
            {
                dbTransactionhandler.ClearTable<UserDetail>();
            }    
        }

        /// <summary>
        /// Returns the stored access_token once the expiry check, including any refresh, succeeds.
        /// It returns null when the check fails or no user detail is stored.
        /// </summary>
        public async Task<string> GetValidAccessToken()
        {
            string accessToken = null;

            if (await CheckAndHandleAccessTokenExpiry()) //check and save as in preference or refresh and save in db
            {
                //Now retrieve from db
                UserDetail userDetail = new DBTansactionHandler().GetUserDetail();
                accessToken = userDetail != null ? userDetail.access_token : accessToken;
            }

            return accessToken;
        }
    }
}
