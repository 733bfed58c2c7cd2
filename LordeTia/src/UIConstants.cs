/*
 * Holds the app's fixed appearance values: colours as six-digit #RRGGBB hex strings, plus image
 * file names. Every member is static readonly, so it is read through the class name and never
 * needs an instance.
 */
namespace LordeTia
{
	public class UIConstants
	{
		/// <summary>
		/// The constructor does nothing, because every value is static.
		/// </summary>
		public UIConstants ()
		{
		}
		/// <summary>
		/// The colours are plain strings; turning them into colour objects is left to the code that
		/// reads them.
		/// </summary>
		public static readonly string btnColor = "#4A4A4A";
		public static readonly string labelColor = "#979797";
		public static readonly string clickableLabelColor = "#F9FAFD";
		/// <summary>
		/// This holds #FFFFFF, the same value as WhiteColor and NavTextColor.
		/// </summary>
		public static readonly string backgroundGreyColor = "#FFFFFF";
		public static readonly string navBarBackgroundColor = "#747474";
		public static readonly string navBarTextColor = "#C8C8C8";
		public static readonly string layoutBgGreyColor = "#F3F3F7";
		/// <summary>
		/// These are bare file names with no path, so loading the image depends on how the platform
		/// finds bundled resources.
		/// </summary>
		public static readonly string CheckBoxSelected = "icon_checked.png";
		public static readonly string CheckBoxNormal = "icon_checkbox.png";
		public static readonly string DropdownIcon = "icon_dropdown.png";
		public static readonly string LogoutIcon = "icon_logout.png";
		public static readonly string TickIcon = "icon_tick.png";
		public static readonly string WarningIcon = "icon_warning.png";
		public static readonly string GreenTickIcon = "icon_greentick.png";
		public static readonly string WarningTextYellowColor = "#C09853";
		public static readonly string WarningTextGreenColor = "#43894E";
		public static readonly string WhiteColor = "#FFFFFF";
		public static readonly string RedColor = "#D0021B";
		public static readonly string BlueColor = "#2A61A0";
		public static readonly string NavBarGreen = "#02A849";
		public static readonly string NavTextColor = "#FFFFFF";
		/// <summary>
		/// The logo and the three onboarding images follow the same bare file-name form.
		/// </summary>
		public static readonly string VisionLinkAppLogo = "logo.png";
		public static readonly string WelcomeOnBoardingScreenImage = "welcome.png";
		public static readonly string LoadOnBoardingScreenImage = "load.png";
		public static readonly string DumpOnBoardingScreenImage = "dump.png";
	}
}
