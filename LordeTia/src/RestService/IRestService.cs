/*
 * Async backend contract: log in with email and password, swap a refresh token for a new access
 * token, fetch customers and a customer's assets, and post event JSON; the last three take an
 * access token.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LordeTia.RestService
{
    public interface IRestService
    {
        Task<UserDetail> getUserDetails(string email, string password);
        Task<CustomerList> getCustomerList(string accessToken);
        Task<List<Asset>> getAssetList(string customerUid, string access_token);
        Task<bool> sendEventToServer(string json, string access_token);
        Task<UserDetail> getAccessTokenFromRefreshToken(UserDetail userDetail);

    }
}
