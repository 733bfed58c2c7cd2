/*
 * Holds app-wide constant text and lookup tables: English UI strings, storage key strings, the
 * supported languages keyed by culture code, the matching language codes for the password-reset
 * link, the default language and a date-time format string. Everything is static readonly, so the
 * values are fixed at type initialisation and shared by all pages.
 */
using System;
using System.Collections.Generic;
namespace LordeTia
{
    public static class StringConstants
    {
        // String constants used across more than one page
        public static readonly String appName = "CycleCounter";
        public static readonly String okText = "OK";
        public static readonly String alertTitle = "ALERT";
        public static readonly String errorTitle = "ERROR";
        public static readonly String accountSelectionTitle = "Account Selection";
        public static readonly String assetTitle = "Assets";
        public static readonly String emailValidityError = "Enter a valid email ID.";
        public static readonly String invalidLoginCredentialError = "Invalid user credentials. Retry.";
        public static readonly String emailEmptyAlert = "Email entry empty. Type in your email.";
        public static readonly String pwdEmptyAlert = "Password entry empty. Type in your password.";
        public static readonly String networkErrorTitle = "Network error";
        public static readonly String networkUnavailableMessage = "Check your network connections and try again";
        public static readonly String networkTimeOutMessage = "Network has timed out. Retry.";
        public static readonly String unknownErrorMessage = "Something has gone wrong. Retry.";
        public static readonly String customerInformationRetrieval = "Retrieving Customer Info";
        public static readonly String LoginProgress = "Logging...";
        public static readonly String AssetRetrieval = "Retrieving Assets";
        public static readonly String CustomerRetrievalErrorMessage = "Customer Informatiom retrieval Failed. Try Again.";
        public static readonly String AssetRetrievalErrorMessage = "Asset Retrieval Failed. Try Again.";
        public static readonly String ALLProductFamily = "ALL";

        /// <summary>
        /// The four values from here on are key names rather than display text, so changing one
        /// makes any value stored under the old name unreachable.
        /// </summary>
        public static readonly String RememberMeKey = "RememberMeKey";
        public static readonly String LoginDetailKey = "LoginDetails";
        public static readonly String usernameKey = "UserNameKey";
        public static readonly String passwordKey = "PasswordKey";

        public static readonly String LogoutBtnText = "Logout";
        public static readonly String LogoutMessage = " Do you want to logout? ";
        public static readonly String CancelText = "Cancel";
        public static readonly String AssetLoadedMsgText = "Asset has been Loaded";
        public static readonly String AssetDumpedMsgText = "Asset has been Dumped";

        public static readonly String IntermediateLoadedBtnText = "Loaded";
        public static readonly String IntermediateDumpBtnText = "Dumped";
        /// <summary>
        /// Ends with a space so an action word can be appended directly after it.
        /// </summary>
        public static readonly String WarningMessage = "Must hold 3 secs to ";
        /// <summary>
        /// Label prefixes end in ": " so a number can be appended directly.
        /// </summary>
        public static readonly String CycleCountText = "Cycle Count : ";
        public static readonly String LoadCountText = "Load Count : ";
        public static readonly String AssetDetailPageTitle = "Asset Detail";
        public static readonly String AssetCountResetMessage = "Cycle/Load count has been reset";
        public static readonly String LocationEnableMessage = "Location disabled. To enable location, click 'Go to settings'";
        public static readonly String GotoSettingBtnText = "Go to Settings";

        // Language Strings
        public static readonly List<String> LanguagePickerStrings = new List<String>() { "English", "Deutsch", "Espanol",
			"Francais", "Portuguese", "Chinese", "Czech", "Italian", "Japanese", "Korean", "Dutch", "Polish", "Russian", "Turkish", "Thai", "Swedish", "Hungarian", "Danish", "Norwegian", "Romanian", "Bulgarian", "Slovenian", "Greek" };

        /// <summary>
        /// Keys are culture codes passed to CultureInfo, values are the names shown in the language
        /// picker; the pickers look codes up by name, so names must stay unique, and any code
        /// stored as the user's language must appear here.
        /// </summary>
        public static readonly Dictionary<String, String> LanguageDictionary = new Dictionary<String, String>(){{"en","English"},
			{"de","Deutsch"},{"es","Español"},
			{"fr","Francais"},{"pt","Português"},{"zh-Hans","中文"},{"cs","Čeština"},{"it","Italiano"},{"ja","日本語"},{"ko","한국어"},{"nl","Dutch"},{"pl","Polski"},{"ru","Русский"},{"tr","Türkçe"},{"th","ภาษาไทย"},
			{"sv","Svenska"},{"hu","Magyar"},{"da","Dansk"},{"nb","Norsk"},{"ro","Română"},{"bg","Български"},{"sl","Slovenščina"}, {"el","Ελληνικά"}};

        /// <summary>
        /// Has the same 23 keys as LanguageDictionary, so every selectable language has a
        /// reset-link code; values follow the reset page's own format, such as "en_US" or plain
        /// "it".
        /// </summary>
        public static readonly Dictionary<String, String> ForgotPasswordLangCodeMap = new Dictionary<String, String>(){{"en","en_US"},
			{"de","de_DE"},{"es","es_ES"},
			{"fr","fr_FR"},{"pt","pt_PT"},{"zh-Hans","zh_CN"},{"cs","cz"},{"it","it"},{"ja","ja"},{"ko","ko"},{"nl","nl"},{"pl","pl"},{"ru","ru"},{"tr","tr"},{"th","th"},
			{"sv","sv"},{"hu","hu"},{"da","da"},{"nb","nb"},{"ro","ro"},{"bg","bg"},{"sl","sl"},{"el","el"}};

		/// <summary>
		/// Used when no language has been stored yet; it must be a key of both dictionaries above.
		/// </summary>
		public static readonly String DefaultLangCode = "en";


        public static readonly String ExitAppMessage = "Do you want to exit application?";
        public static readonly String BackBtnText = "Back";

        /// <summary>
        /// Produces values such as 2-digit hundredths of a second followed by a signed offset, for
        /// example "...T14:05:09.37+01:00"; the T is literal text.
        /// </summary>
        public static readonly string EventDateTimeFormat = "yyyy-MM-ddTHH:mm:ss.ffzzz";

    }
}
