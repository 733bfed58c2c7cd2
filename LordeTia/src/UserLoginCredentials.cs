/*
 * Holds a username and password pair as public fields.
 */
namespace LordeTia
{
    public struct UserLoginCredentials
    {
        public string username;
        public string password;
    }
}
