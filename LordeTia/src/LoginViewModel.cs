/*
 * Login screen logic: email and empty-field checks, whether to show account selection, and the
 * stored remember-me flag and credentials, all kept through UserDefaultsHandler.
 */
using LordeTia.Language;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Text.RegularExpressions;

namespace LordeTia
{
	public class LoginViewModel : ViewModel
	{
		UserDefaultsHandler userDefaultHandler;

		public LoginViewModel ()
		{
			userDefaultHandler = new UserDefaultsHandler ();
		}

		// Constructor just for matching priorities of objects in DependencyService for tests.
		public LoginViewModel (IDependencyService dependencyService)
		{
			userDefaultHandler = new UserDefaultsHandler (dependencyService);
		}

		/// <summary>
		/// A null email makes Regex.IsMatch throw ArgumentNullException.
		/// </summary>
		public bool checkIfValidEmailAddress (string email)
		{
			return CreateValidEmailRegex ().IsMatch (email);
		}

		public bool CheckIfEntryEmpty (string value)
		{
			if (value == null || value.Length == 0) {
				return true;
			}
			return false;
		}

		static Regex CreateValidEmailRegex ()
		{
		    string validEmailPattern = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|" 
		        + @"([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)" 
		        + @"@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$"; 

		    return new Regex (validEmailPattern, RegexOptions.IgnoreCase); 
		}

		public bool shouldDisplayAccountSelectionPage(CustomerList customers)
		{
			bool shouldDisplayAccountSelectionPage = false;
			// The account selection page is shown only when there are two or more customers. With
			// one or none it is skipped.
			if (customers != null && customers.customer != null && customers.customer.Count > 1) {
				shouldDisplayAccountSelectionPage = true;
			}
			return shouldDisplayAccountSelectionPage;
		}

		public bool GetRememberMeSelection()
		{
			return userDefaultHandler.getRememberMe ();
		}

		public void SetRememberMeSelection(bool value)
		{
			userDefaultHandler.setRememberMe (value);
		}

		/// <summary>
		/// Any exception while reading or parsing, such as no stored value, gives back the empty
		/// credentials object created above.
		/// </summary>
		public UserLoginCredentials GetUserLoginDetails()
		{
			UserLoginCredentials userloginCredentials = new UserLoginCredentials ();

			try{

				userloginCredentials = Newtonsoft.Json.JsonConvert.DeserializeObject<UserLoginCredentials> (userDefaultHandler.getLoginDetail());
			}catch(Exception e){
			}
			return userloginCredentials;
		}

		/// <summary>
		/// Username and password are stored together as one JSON string. Any failure while storing
		/// is ignored.
		/// </summary>
		public void SetUserLoginDetails(string username, string password)
		{
			UserLoginCredentials userLoginCredentials = new UserLoginCredentials (){username = username, password = password};
			var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject (userLoginCredentials);

			try{
				userDefaultHandler.setLoginDetails (jsonString);
			}catch(Exception e){
			}
		}

		public void ClearUserLoginDetails()
		{
			userDefaultHandler.clearLoginDetails ();
		}

		public override AnalyticsEventConstants.AnalyticsEventCategory getEventCategoryName ()
		{
			return AnalyticsEventConstants.AnalyticsEventCategory.EventCategoryLogin;
		}
	}
}
