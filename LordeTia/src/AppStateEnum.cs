/*
 * The four app states, from initial through asset downloaded.
 */
namespace LordeTia
{
    public enum AppStateEnum
    {
        INIT_STATE, LOGGEDIN_STATE, ACCOUNTSELECTED_STATE, ASSET_DOWNLOADED_STATE
    }
}
