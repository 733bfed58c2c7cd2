/*
 * Lets XAML look up localized strings by key from the app's embedded resource set, using the
 * culture reported by the platform ILocalize service.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace LordeTia
{
	// You exclude the 'Extension' suffix when using in Xaml markup
	[ContentProperty("Text")]
	public class TranslateExtension : IMarkupExtension
	{
		readonly CultureInfo ci;
		const string ResourceId = "LordeTia.Language.AppLanguageResources";

		public TranslateExtension()
		{
			// initialize with default locale
			ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo(); 
		}

		public string Text { get; set; }

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			if (Text == null)
				return "";

			var resmgr = new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly);
			// The culture is fixed when the extension is created, and ResourceManager.GetString
			// returns null for a key that is not in the resources.
			return resmgr.GetString(Text, ci);
		}
	}
}
