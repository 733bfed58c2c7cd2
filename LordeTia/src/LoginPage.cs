/*
 * Drives the sign-in screen: credential entry, a remember-me toggle, a language picker pop-up and
 * a forgot-password link. Choosing a language rebuilds the culture, stores the code and re-labels
 * the page in place. Sign-in validates input, logs in, then fetches the customer list and either
 * opens account selection or loads assets for the first customer. Each network step shows a global
 * progress dialog, and failures end in an alert built from the response message or a generic
 * fallback. The page subscribes to the static language-selection event only while it is on screen.
 */
using System;

using Xamarin.Forms;
using Newtonsoft.Json;
using LordeTia.Language;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms.Xaml;

namespace LordeTia
{
    public partial class LoginPage : ContentPage, ITapLock
    {
        String langCode;
        /// <summary>
        /// Tracks the remember-me checkbox; its two images are switched by RememberUser to match
        /// this flag.
        /// </summary>
        bool isChecked;
        LoginViewModel viewModel;
        /// <summary>
        /// Shared between validation and login handling: validation leaves its message here, and
        /// the failure branch of OnLogin shows whatever this holds.
        /// </summary>
        String errorMessage;
        LanguagePopupViewModel popupViewModel;
        public static EventHandler<PopupSelectionEventArgument> OnLanguageSelection {get;set;}
        //Gesture Recognizers
        TapGestureRecognizer checkBoxTap = new TapGestureRecognizer();
		TapGestureRecognizer languageLayoutTaprecognizer = new TapGestureRecognizer();
        TapGestureRecognizer pageDisableLayoutTapGesture = new TapGestureRecognizer();

        /// <summary>
        /// Backing state for the ITapLock helpers used in OnForgotPasswordClicked.
        /// </summary>
        public TapLockVars TapLockVars
        {
            get; set;
        }


        public LoginPage()
        {
            this.viewModel = new LoginViewModel();
            InitializeComponent();

            isChecked = false;
            checkBoxTap.Tapped += RememberUser;
            checkBoxImage.GestureRecognizers.Add(checkBoxTap);

            initLangPopUp();
            CustomizeUI();
            InitUserDetails();
            Title = StringConstants.appName;
        }

        public void InitUserDetails()
        {
            // Check the remember me key
            if (viewModel.GetRememberMeSelection())
            {
                // Passing the page itself as sender sets the checkbox without sending the
                // remember-me analytics event, because RememberUser only reports taps from other
                // senders.
                RememberUser(this, EventArgs.Empty);
                // fill the credentials
                UserLoginCredentials savedUserDetails = viewModel.GetUserLoginDetails();
                // Saved credentials fill the entries only when both username and password are
                // non-empty.
                if (!string.IsNullOrEmpty(savedUserDetails.username) && !string.IsNullOrEmpty(savedUserDetails.password))
                {
                    userEmailEntry.Text = savedUserDetails.username;
                    userPasswordEntry.Text = savedUserDetails.password;
                }
            }
        }

        void CustomizeUI()
        {
            ForgotPasswordLabel.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => OnForgotPasswordClicked())
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribing here and unsubscribing in OnDisappearing keeps the static event from
            // holding extra handlers, so a selection only reaches the page on screen and is
            // handled once.
            OnLanguageSelection += Handle_SelectedIndexChanged;
			FENNODEXStackPageTracker.getInstance().onAppearingCalled( typeof(LoginPage).Name);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
			FENNODEXStackPageTracker.getInstance().onDisAppearingCalled();
            OnLanguageSelection -= Handle_SelectedIndexChanged;
        }

        private void initLangPopUp()
        {
            Dictionary<String, String> langDict = StringConstants.LanguageDictionary;
            // The pop-up lists the dictionary's display names, so every selection it reports can
            // be mapped back to a code in Handle_SelectedIndexChanged.
            popupViewModel = new LanguagePopupViewModel(langDict.Values.ToList());
            langCode = StringConstants.DefaultLangCode;
            try
            {
                langCode = new UserDefaultsHandler().GetLanguageCodeString();
            }catch(KeyNotFoundException)
            {
                //Do nothing. User probably installed app for the first time
                //and is yet to set the language
            }
            // A stored code must be a key of LanguageDictionary, otherwise this indexer throws;
            // the default code "en" is a key.
            LanguageSelectedLabel.Text = langDict[langCode];

            LanguagePopUp.prevSelected = popupViewModel.SetPreviousSelection(langDict[langCode]);
            LanguagePopUp.BindingContext = popupViewModel;

            // Set tap listener on language selection layout to open language-picker pop up
            languageLayoutTaprecognizer.Tapped += (sender, e) =>
            {
                // Showing the overlay with the pop-up lets a tap outside the pop-up close it
                // through the overlay's own recognizer.
                PageDisableLayout.IsVisible = true;
                LanguagePopUp.IsVisible = true;
            };
            LanguagePickerLayout.GestureRecognizers.Add(languageLayoutTaprecognizer);

            // Set tap listener on page disable layout to close language-picker pop up
            pageDisableLayoutTapGesture.Tapped += (sender, e) =>
            {
                PageDisableLayout.IsVisible = false;
                LanguagePopUp.IsVisible = false;
            };
            PageDisableLayout.GestureRecognizers.Add(pageDisableLayoutTapGesture);

        }

        private void Handle_SelectedIndexChanged(object sender, PopupSelectionEventArgument e)
        {
            //Set selected language
            PageDisableLayout.IsVisible = false;
			LanguagePopUp.IsVisible = false;
            LanguageSelectedLabel.Text = e.selectionName;

            Dictionary<String, String> langDict = StringConstants.LanguageDictionary;

            // Reverse lookup from display name to code, for example "Deutsch" gives "de"; it
            // depends on display names being unique in the dictionary.
            langCode = langDict.FirstOrDefault(x => x.Value == e.selectionName).Key;

            SetCultureInfoForUIThread();
            // Sends the display name, not the code, as the event label.
            viewModel.sendAnalyticEvent(AnalyticsEventConstants.AnalyticsEventAction.Language, LanguageSelectedLabel.Text);
        }

        private void setCurrentPageComponentTexts()
        {
            LogInLabel.Text = AppLanguageResources.loginLabeltxt;
            LoginBtn.Text = AppLanguageResources.SignBtnText;
            userEmailEntry.Placeholder = AppLanguageResources.emailPlaceholder;
            userPasswordEntry.Placeholder = AppLanguageResources.passwordPlaceholder;
            RememberMeLabel.Text = AppLanguageResources.remembermeLbl;
            ForgotPasswordLabel.Text = AppLanguageResources.forgotpasswordLbl;
        }

        /// <summary>
        /// Rebuilds the culture from langCode, applies it to resources and the platform, persists
        /// the code for the next start-up, and then relabels this page so the change shows without
        /// reloading it.
        /// </summary>
        private void SetCultureInfoForUIThread()
        {
            CultureInfo ci = new CultureInfo(langCode);

            AppLanguageResources.Culture = ci;
            DependencyService.Get<ILocalize>().SetLocale(ci);
            new UserDefaultsHandler().SetLanguageCodeString(langCode);
            this.setCurrentPageComponentTexts();
        }

        public async void OnLogin(object sender, EventArgs e)
        {
            TaskResponseModel loginResponseModel = null;
            this.viewModel.sendAnalyticEvent(AnalyticsEventConstants.AnalyticsEventAction.SignIn, AnalyticsEventConstants.EventLabelClick);

            String emailStr = userEmailEntry.Text;
            String pwdStr = userPasswordEntry.Text;
            // When validation fails no request is sent, loginResponseModel stays null, and the
            // else branch below shows the validation message already stored in errorMessage.
            if (this.performInputValidation(emailStr, pwdStr))
            {
                IProgressDialog dialog = DependencyService.Get<IProgressDialog>(DependencyFetchTarget.GlobalInstance);
                dialog.Init(AppLanguageResources.LoginProgress);
                dialog.Show();

                // The email is trimmed before sending, while the password is sent as typed.
                loginResponseModel = await FENNODEXController.getInstance().login(emailStr.Trim(), pwdStr);
                dialog.Hide();
            }

            if (loginResponseModel != null && loginResponseModel.isSuccessful)
            {
                this.viewModel.sendAnalyticEvent(AnalyticsEventConstants.AnalyticsEventAction.SignIn, AnalyticsEventConstants.EventLabelSuccess);
                // Credentials are stored or cleared only after a successful login, so a failed
                // attempt never overwrites the saved remember-me details.
                SetLoginDetails();
                FENNODEXController.getInstance().LoadProductFamilyDetails();

                IProgressDialog dialog = DependencyService.Get<IProgressDialog>(DependencyFetchTarget.GlobalInstance);
                dialog.Init(AppLanguageResources.customerInformationRetrieval);
                dialog.Show();
                TaskResponseModel customerListResponse = await FENNODEXController.getInstance().getCustomerList();
                dialog.Hide();

            UserDefaultsHandler prefs = new UserDefaultsHandler();
                if (customerListResponse != null && customerListResponse.isSuccessful)
                {
                    // Reads the customer list back from stored preferences as JSON rather than
                    // from the response object.
                    CustomerList customerList = JsonConvert.DeserializeObject<CustomerList>(prefs.getCustomerList());

                    if (this.viewModel.shouldDisplayAccountSelectionPage(customerList))
                    {
						FENNODEXStackPageTracker.getInstance ().onPagePushed ();
						await Navigation.PushAsync(new AccountSelectionPage(customerList.customer));
                    }
                    else
                    {
                        //Get Assets with the first customer
                        this.DisplayAssetsPage(customerList.customer[0].uid);                        
                    }
                }
                else
                {
                    // Falls back to the generic message when there is no response or it carries no
                    // message.
                    errorMessage = (customerListResponse == null || customerListResponse.message == null) ? AppLanguageResources.unknownErrorMessage : customerListResponse.message;
                    await DisplayAlert(AppLanguageResources.ErrorTitle, errorMessage, AppLanguageResources.okText);
                }
            }
            else
            {
                if (loginResponseModel != null && loginResponseModel.message != null)
                {
                    // A failed login with a server message clears saved credentials; the password
                    // entry is emptied unless the failure was a network error, so a connection
                    // problem keeps what the user typed.
                    viewModel.ClearUserLoginDetails();
                    errorMessage = loginResponseModel.message;
                    userPasswordEntry.Text = loginResponseModel.isNetworkError ? userPasswordEntry.Text : "";
                }
                else if (loginResponseModel != null && loginResponseModel.message == null)
                {
                    viewModel.ClearUserLoginDetails();
                    errorMessage = AppLanguageResources.unknownErrorMessage;
                }
                await DisplayAlert(AppLanguageResources.ErrorTitle, errorMessage, AppLanguageResources.okText);
            }

        }

        private void SetLoginDetails()
        {
            viewModel.SetRememberMeSelection(this.isChecked);

            if (this.isChecked)
                viewModel.SetUserLoginDetails(this.userEmailEntry.Text.Trim(), this.userPasswordEntry.Text);
            else
                viewModel.ClearUserLoginDetails();
        }

        /// <summary>
        /// Navigates to the asset list even after a failed fetch: the error alert is shown first,
        /// then the page is pushed.
        /// </summary>
        async public void DisplayAssetsPage(string customerUID)
        {
            TaskResponseModel assetListResponse = null;
            IProgressDialog dialog = DependencyService.Get<IProgressDialog>(DependencyFetchTarget.GlobalInstance);
            dialog.Init(AppLanguageResources.AssetRetrieval);
            dialog.Show();
            assetListResponse = await FENNODEXController.getInstance().getAssetList(customerUID);

            dialog.Hide();
            // A null response is treated as neither success nor error, so no alert is shown for
            // it.
            if (assetListResponse != null && !assetListResponse.isSuccessful)
            {
                String errorMsg = assetListResponse.message != null ? assetListResponse.message : AppLanguageResources.unknownErrorMessage;
                await DisplayAlert(AppLanguageResources.AlertTitle, errorMsg, AppLanguageResources.okText);
            }
            FENNODEXStackPageTracker.getInstance().onPagePushed();

            await Navigation.PushAsync(new AssetListPage());
        }

        private bool performInputValidation(String email, String password)
        {
            // Reset first so the result reflects only this call; an empty email is reported before
            // an empty password, and the email format is checked only when both are filled.
            errorMessage = null;
            bool isEmailEmpty = viewModel.CheckIfEntryEmpty(email);
            bool isPasswordEmpty = viewModel.CheckIfEntryEmpty(password);
            if (isEmailEmpty || isPasswordEmpty)
            {
                errorMessage = isEmailEmpty ? AppLanguageResources.emailEmptyAlert : AppLanguageResources.passwordEmptyAlert;
            }
            else
            {
                if (!viewModel.checkIfValidEmailAddress(email.Trim()))
                {
                    errorMessage = AppLanguageResources.emailValidityError;
                }

            }
            return errorMessage == null;
        }

        /// <summary>
        /// Toggles the remember-me flag and swaps the checked and unchecked images; the analytics
        /// event is sent only when checking, and only for taps from senders other than the page
        /// itself.
        /// </summary>
        public void RememberUser(object sender, EventArgs et)
        {
            if (!isChecked)
            {
                isChecked = true;

                if (!(sender is LoginPage))
                {
                    viewModel.sendAnalyticEvent(AnalyticsEventConstants.AnalyticsEventAction.Remember, AnalyticsEventConstants.EventLabelClick);
                }

                checkBoxImageSelected.IsVisible = true;
                checkBoxImageNormal.IsVisible = false;
            }
            else
            {
                isChecked = false;
                checkBoxImageSelected.IsVisible = false;
                checkBoxImageNormal.IsVisible = true;
            }
        }

        void OnForgotPasswordClicked()
        {
            viewModel.sendAnalyticEvent(AnalyticsEventConstants.AnalyticsEventAction.Forgot, AnalyticsEventConstants.EventLabelClick);
			// The tap lock keeps repeated taps from opening the browser more than once before
			// ReleaseTapLock runs.
			if (this.AcquireNonAwaitTapLock ()) {
				String forgotPasswordKeyLangCode = "en";
				try
				{
					// Maps the app's language code to the form the password-reset page expects,
					// for example "de" gives "de_DE", appended to the base URL.
					StringConstants.ForgotPasswordLangCodeMap.TryGetValue(new UserDefaultsHandler().GetLanguageCodeString(), out forgotPasswordKeyLangCode);
				}catch(KeyNotFoundException){
					//Do nothing. Use default langCode en
				}
				Device.OpenUri(new Uri(Constants.forgotPasswordURL + forgotPasswordKeyLangCode));
				this.ReleaseTapLock();
			}

            
        }
		
        /// <summary>
        /// Returning true consumes the back press to close an open language pop-up; otherwise false
        /// leaves the default back behaviour in place.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            bool retVal = false;
            if (LanguagePopUp.IsVisible)
            {
                LanguagePopUp.IsVisible = false;
                PageDisableLayout.IsVisible = false;
                retVal = true;
            }

            return retVal;
        }
    }
}
