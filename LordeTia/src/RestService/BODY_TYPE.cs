/*
 * Request body kinds: string, image, URL-encoded, or none.
 */
namespace LordeTia.RestService
{
    public enum BODY_TYPE
    {
        STRING, IMAGE, URLENCODED, NOTAPPLICABLE
    }
}
