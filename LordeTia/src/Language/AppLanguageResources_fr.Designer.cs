namespace LordeTia.Language {
    using System.Reflection;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class AppLanguageResources_fr {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppLanguageResources_fr() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LordeTia.Language.AppLanguageResources.fr", typeof(AppLanguageResources_fr).GetTypeInfo( ).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AlertTitle {
            get {
                return ResourceManager.GetString("AlertTitle", resourceCulture);
            }
        }
        
        internal static string ErrorTitle {
            get {
                return ResourceManager.GetString("ErrorTitle", resourceCulture);
            }
        }
        
        internal static string AssetListTitle {
            get {
                return ResourceManager.GetString("AssetListTitle", resourceCulture);
            }
        }
        
        internal static string AccountSelectionTitle {
            get {
                return ResourceManager.GetString("AccountSelectionTitle", resourceCulture);
            }
        }
        
        internal static string emailValidityError {
            get {
                return ResourceManager.GetString("emailValidityError", resourceCulture);
            }
        }
        
        internal static string invalidLoginCredentialError {
            get {
                return ResourceManager.GetString("invalidLoginCredentialError", resourceCulture);
            }
        }
        
        internal static string emailEmptyAlert {
            get {
                return ResourceManager.GetString("emailEmptyAlert", resourceCulture);
            }
        }
        
        internal static string passwordEmptyAlert {
            get {
                return ResourceManager.GetString("passwordEmptyAlert", resourceCulture);
            }
        }
        
        internal static string networkErrorTitle {
            get {
                return ResourceManager.GetString("networkErrorTitle", resourceCulture);
            }
        }
        
        internal static string networkUnavailableMessage {
            get {
                return ResourceManager.GetString("networkUnavailableMessage", resourceCulture);
            }
        }
        
        internal static string networkTimeOutMessage {
            get {
                return ResourceManager.GetString("networkTimeOutMessage", resourceCulture);
            }
        }
        
        internal static string unknownErrorMessage {
            get {
                return ResourceManager.GetString("unknownErrorMessage", resourceCulture);
            }
        }
        
        internal static string customerInformationRetrieval {
            get {
                return ResourceManager.GetString("customerInformationRetrieval", resourceCulture);
            }
        }
        
        internal static string LoginProgress {
            get {
                return ResourceManager.GetString("LoginProgress", resourceCulture);
            }
        }
        
        internal static string AssetRetrieval {
            get {
                return ResourceManager.GetString("AssetRetrieval", resourceCulture);
            }
        }
        
        internal static string LogoutMessage {
            get {
                return ResourceManager.GetString("LogoutMessage", resourceCulture);
            }
        }
        
        internal static string CancelText {
            get {
                return ResourceManager.GetString("CancelText", resourceCulture);
            }
        }
        
        internal static string CycleCountText {
            get {
                return ResourceManager.GetString("CycleCountText", resourceCulture);
            }
        }
        
        internal static string LoadCountText {
            get {
                return ResourceManager.GetString("LoadCountText", resourceCulture);
            }
        }
        
        internal static string assetDetailTitle {
            get {
                return ResourceManager.GetString("assetDetailTitle", resourceCulture);
            }
        }
        
        internal static string AssetCountResetMessage {
            get {
                return ResourceManager.GetString("AssetCountResetMessage", resourceCulture);
            }
        }
        
        internal static string emailPlaceholder {
            get {
                return ResourceManager.GetString("emailPlaceholder", resourceCulture);
            }
        }
        
        internal static string passwordPlaceholder {
            get {
                return ResourceManager.GetString("passwordPlaceholder", resourceCulture);
            }
        }
        
        internal static string loginLabeltxt {
            get {
                return ResourceManager.GetString("loginLabeltxt", resourceCulture);
            }
        }
        
        internal static string SignBtnText {
            get {
                return ResourceManager.GetString("SignBtnText", resourceCulture);
            }
        }
        
        internal static string remembermeLbl {
            get {
                return ResourceManager.GetString("remembermeLbl", resourceCulture);
            }
        }
        
        internal static string forgotpasswordLbl {
            get {
                return ResourceManager.GetString("forgotpasswordLbl", resourceCulture);
            }
        }
        
        internal static string logoutMenuLblText {
            get {
                return ResourceManager.GetString("logoutMenuLblText", resourceCulture);
            }
        }
        
        internal static string assetListEmptyError {
            get {
                return ResourceManager.GetString("assetListEmptyError", resourceCulture);
            }
        }
        
        internal static string customerRetrievalError {
            get {
                return ResourceManager.GetString("customerRetrievalError", resourceCulture);
            }
        }
        
        internal static string customerEmptyError {
            get {
                return ResourceManager.GetString("customerEmptyError", resourceCulture);
            }
        }
        
        internal static string networkError {
            get {
                return ResourceManager.GetString("networkError", resourceCulture);
            }
        }
        
        internal static string exceptionString {
            get {
                return ResourceManager.GetString("exceptionString", resourceCulture);
            }
        }
        
        internal static string UserInfoError {
            get {
                return ResourceManager.GetString("UserInfoError", resourceCulture);
            }
        }
        
        internal static string accessTokenError {
            get {
                return ResourceManager.GetString("accessTokenError", resourceCulture);
            }
        }
        
        internal static string DUMPSTATEINDICATOR {
            get {
                return ResourceManager.GetString("DUMPSTATEINDICATOR", resourceCulture);
            }
        }
        
        internal static string LOADSTATEINDICATOR {
            get {
                return ResourceManager.GetString("LOADSTATEINDICATOR", resourceCulture);
            }
        }
        
        internal static string LOADTRUCKSTATEINDICATOR {
            get {
                return ResourceManager.GetString("LOADTRUCKSTATEINDICATOR", resourceCulture);
            }
        }
        
        internal static string DUMPEDSTATEINDICATOR {
            get {
                return ResourceManager.GetString("DUMPEDSTATEINDICATOR", resourceCulture);
            }
        }
        
        internal static string LOADEDSTATEINDICATOR {
            get {
                return ResourceManager.GetString("LOADEDSTATEINDICATOR", resourceCulture);
            }
        }
        
        internal static string LOADEDTRUCKSTATEINDICATOR {
            get {
                return ResourceManager.GetString("LOADEDTRUCKSTATEINDICATOR", resourceCulture);
            }
        }
        
        internal static string okText {
            get {
                return ResourceManager.GetString("okText", resourceCulture);
            }
        }
        
        internal static string noResultText {
            get {
                return ResourceManager.GetString("noResultText", resourceCulture);
            }
        }
        
        internal static string searchAssetPlaceholder {
            get {
                return ResourceManager.GetString("searchAssetPlaceholder", resourceCulture);
            }
        }
        
        internal static string confirmBtnTxt {
            get {
                return ResourceManager.GetString("confirmBtnTxt", resourceCulture);
            }
        }
        
        internal static string undoBtnTxt {
            get {
                return ResourceManager.GetString("undoBtnTxt", resourceCulture);
            }
        }
        
        internal static string LOADINTERMEDIATEMSG {
            get {
                return ResourceManager.GetString("LOADINTERMEDIATEMSG", resourceCulture);
            }
        }
        
        internal static string DUMPINTERMEDIATEMSG {
            get {
                return ResourceManager.GetString("DUMPINTERMEDIATEMSG", resourceCulture);
            }
        }
        
        internal static string ARTICULATED_TRUCKS {
            get {
                return ResourceManager.GetString("ARTICULATED_TRUCKS", resourceCulture);
            }
        }
        
        internal static string HYDRAULIC_EXCAVATOR {
            get {
                return ResourceManager.GetString("HYDRAULIC_EXCAVATOR", resourceCulture);
            }
        }
        
        internal static string OFF_HIGHWAY_TRUCKS {
            get {
                return ResourceManager.GetString("OFF_HIGHWAY_TRUCKS", resourceCulture);
            }
        }
        
        internal static string WHEEL_LOADERS {
            get {
                return ResourceManager.GetString("WHEEL_LOADERS", resourceCulture);
            }
        }
        
        internal static string WHEEL_TRACTOR_SCRAPERS {
            get {
                return ResourceManager.GetString("WHEEL_TRACTOR_SCRAPERS", resourceCulture);
            }
        }
        
        internal static string UNASSIGNED {
            get {
                return ResourceManager.GetString("UNASSIGNED", resourceCulture);
            }
        }
        
        internal static string ALL {
            get {
                return ResourceManager.GetString("ALL", resourceCulture);
            }
        }
        
        internal static string LocationEnableMessage {
            get {
                return ResourceManager.GetString("LocationEnableMessage", resourceCulture);
            }
        }
        
        internal static string GotoSettingBtnText {
            get {
                return ResourceManager.GetString("GotoSettingBtnText", resourceCulture);
            }
        }
        
        internal static string ExitAppMessage {
            get {
                return ResourceManager.GetString("ExitAppMessage", resourceCulture);
            }
        }
        
        internal static string Portuguese {
            get {
                return ResourceManager.GetString("Portuguese", resourceCulture);
            }
        }
        
        internal static string Francais {
            get {
                return ResourceManager.GetString("Francais", resourceCulture);
            }
        }
        
        internal static string Chinese {
            get {
                return ResourceManager.GetString("Chinese", resourceCulture);
            }
        }
        
        internal static string Espanol {
            get {
                return ResourceManager.GetString("Espanol", resourceCulture);
            }
        }
        
        internal static string Deutsch {
            get {
                return ResourceManager.GetString("Deutsch", resourceCulture);
            }
        }
        
        internal static string BackBtnText {
            get {
                return ResourceManager.GetString("BackBtnText", resourceCulture);
            }
        }
        
        internal static string TargetCountLblTxt {
            get {
                return ResourceManager.GetString("TargetCountLblTxt", resourceCulture);
            }
        }
        
        internal static string ProductPopupTitle {
            get {
                return ResourceManager.GetString("ProductPopupTitle", resourceCulture);
            }
        }
    }
}
