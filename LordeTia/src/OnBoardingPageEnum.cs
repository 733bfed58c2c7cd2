/*
 * The three onboarding pages: welcome, load and dump.
 */
namespace LordeTia
{
    public enum OnBoardingPageEnum
    {
        WELCOME_PAGE, LOAD_PAGE, DUMP_PAGE
    }
}
