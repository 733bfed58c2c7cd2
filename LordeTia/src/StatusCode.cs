/*
 * Gives HTTP status 200 a name, as the enum's only member.
 */
namespace LordeTia
{
    public enum StatusCode
    {
        SUCCESSS = 200
    }
}
