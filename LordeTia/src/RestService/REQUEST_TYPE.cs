/*
 * The HTTP methods a request can use: POST, GET or PUT.
 */
namespace LordeTia.RestService
{
    public enum REQUEST_TYPE
    {
        POST, GET, PUT
    }
}
