/*
 * Calls the app's web API over one HttpClient. Each public method sends through SendRequest and
 * hands the response body to a factory that parses it. Sign-in posts a password grant, then
 * fetches the user with the token it got, and a refresh grant updates an existing user detail.
 * SendRequest checks connectivity first and turns connection failures, time-outs and non-2xx
 * answers into the app's exceptions. These reach callers unchanged, except a refused sign-in,
 * which yields null.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LordeTia.RestService
{
    /// <summary>
    /// IRestService over HttpClient. Paths are the Constants URLs relative to the base URL, which is
    /// LORDETIA_BASE_URL when set, else Constants.baseURL. Failures are thrown as the app's own
    /// exceptions.
    /// </summary>
    public class FENNODEXOperatorRestService : IRestService
    {
        static readonly string clientId = "YOUR_CLIENT_ID";
        static readonly string clientSecret = "YOUR_CLIENT_SECRET";

        HttpClient client;

        public FENNODEXOperatorRestService()
        {
            string baseUrl = Environment.GetEnvironmentVariable("LORDETIA_BASE_URL");
            client = new HttpClient();
            client.BaseAddress = new Uri(string.IsNullOrEmpty(baseUrl) ? Constants.baseURL : baseUrl);
            // When a request runs past 30 seconds HttpClient cancels it, and SendRequest reports
            // that as NetworkTimeOutException.
            client.Timeout = TimeSpan.FromSeconds(30);
        }

        /// <summary>
        /// Password grant, then identity; returns null when the server refuses the credentials.
        /// </summary>
        public async Task<UserDetail> getUserDetails(string email, string password)
        {
            UserDetail tokenDetail;
            try
            {
                tokenDetail = UserDetailFactory.getAccessToken(await SendRequest(REQUEST_TYPE.POST, Constants.accessTokenUrl, BODY_TYPE.URLENCODED, new Dictionary<string, string> {
                    { Constants.grantTypeKey, "password" },
                    { Constants.usernameKey, email },
                    { Constants.passwordKey, password },
                    { Constants.clientIdKey, clientId },
                    { Constants.clientSecretKey, clientSecret }
                }));
            } catch (ResponseUnsuccesfulException e)
            {
                // Only a 401 counts as wrong credentials and yields null. Any other status, and
                // the network exceptions, reach the caller, and throw keeps the original stack
                // trace.
                if (e.statusCode == HttpStatusCode.Unauthorized)
                {
                    return null;
                }
                throw;
            }

            // The identity call is authorized with the access token just granted, and the token
            // detail is then applied to the returned user detail.
            UserDetail userDetail = UserDetailFactory.getUserInfo(await SendRequest(REQUEST_TYPE.GET, Constants.UserDetailUrl, BODY_TYPE.NOTAPPLICABLE, null, tokenDetail.access_token));
            userDetail.UpdateTokenDetails(tokenDetail);
            return userDetail;
        }

        public async Task<CustomerList> getCustomerList(string accessToken)
        {
            return CustomerListFactory.getCustomerList(await SendRequest(REQUEST_TYPE.GET, Constants.CustomerAPIUrl, BODY_TYPE.NOTAPPLICABLE, null, accessToken));
        }

        public async Task<List<Asset>> getAssetList(string customerUid, string access_token)
        {
            // The customer goes in a request header, not in the URL.
            return AssetListFactory.getAssetList(await SendRequest(REQUEST_TYPE.GET, Constants.assetRetrivalURL, BODY_TYPE.NOTAPPLICABLE, null, access_token, customerUid));
        }

        public async Task<bool> sendEventToServer(string json, string access_token)
        {
            // Returns true whenever the post succeeds, because a failure throws instead of
            // returning false.
            await SendRequest(REQUEST_TYPE.POST, Constants.SyncEventAPIUrl, BODY_TYPE.STRING, json, access_token);
            return true;
        }

        /// <summary>
        /// Refresh grant; the given user detail takes the new tokens and is returned.
        /// </summary>
        public async Task<UserDetail> getAccessTokenFromRefreshToken(UserDetail userDetail)
        {
            UserDetail tokenDetail = UserDetailFactory.getAccessToken(await SendRequest(REQUEST_TYPE.POST, Constants.accessTokenUrl, BODY_TYPE.URLENCODED, new Dictionary<string, string> {
                { Constants.grantTypeKey, Constants.refreshToken },
                { Constants.refreshToken, userDetail.refresh_token },
                { Constants.clientIdKey, clientId },
                { Constants.clientSecretKey, clientSecret }
            }));
            // The object passed in is the one returned, after UpdateTokenDetails is given the new
            // token detail.
            userDetail.UpdateTokenDetails(tokenDetail);
            return userDetail;
        }

        /// <summary>
        /// Returns the body of a 2xx answer. No network or a failed connection throws
        /// NetworkUnAvailableException, a time-out NetworkTimeOutException, any other answer
        /// ResponseUnsuccesfulException with its status code and body.
        /// </summary>
        async Task<string> SendRequest(REQUEST_TYPE requestType, string url, BODY_TYPE bodyType, object body, string accessToken = null, string customerUid = null)
        {
            // The check runs before the request is built, so an offline device throws without
            // touching HttpClient.
            if (!DependencyService.Get<INetworkConnectivity>().isNetworkConnected())
            {
                throw new NetworkUnAvailableException(NetworkUnAvailableException.networkError);
            }

            // The method comes from the enum member's name, so REQUEST_TYPE members must spell
            // HTTP methods, such as POST.
            HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(requestType.ToString()), url);
            // The body must match bodyType: a Dictionary<string, string> for URLENCODED and a
            // string for STRING, or the cast throws. Any other bodyType sends no content.
            if (bodyType == BODY_TYPE.URLENCODED)
            {
                request.Content = new FormUrlEncodedContent((Dictionary<string, string>)body);
            } else if (bodyType == BODY_TYPE.STRING)
            {
                request.Content = new StringContent((string)body, Encoding.UTF8, "application/json");
            }
            if (accessToken != null)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            }
            if (customerUid != null)
            {
                request.Headers.Add(Constants.CustomerUIDHeaderType, customerUid);
            }

            HttpResponseMessage response;
            string responseBody;
            try
            {
                response = await client.SendAsync(request);
                // The body is read before the status check so that a failed answer still carries
                // it in the exception.
                responseBody = await response.Content.ReadAsStringAsync();
            } catch (HttpRequestException e)
            {
                throw new NetworkUnAvailableException(NetworkUnAvailableException.networkError, e);
            } catch (TaskCanceledException e)
            {
                throw new NetworkTimeOutException(NetworkTimeOutException.networkError, e);
            }

            if (!response.IsSuccessStatusCode)
            {
                throw new ResponseUnsuccesfulException(ResponseUnsuccesfulException.exceptionString, response.StatusCode, responseBody);
            }
            return responseBody;
        }
    }
}
