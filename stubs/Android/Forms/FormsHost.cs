// Stands in for the Forms platform of Xamarin.Forms.Platform.Android (its Platform and page
// renderers): it shows the loaded app's MainPage, platform-enables each page it shows, sends
// Appearing and Disappearing as the MainPage is replaced and as pages are pushed, popped or removed
// (Forms itself does not), creates the registered renderers of shown elements, and answers
// DisplayAlert through its MessagingCenter signal with an alert in Screen.Dialogs.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Android.StandIn
{
	public static class FormsHost
	{
		static readonly object subscriber = new object();
		static readonly ConditionalWeakTable<Element, IVisualElementRenderer> renderers = new ConditionalWeakTable<Element, IVisualElementRenderer>();
		static Page shownRoot;
		static Page shownPage;

		// The loaded app.
		public static Xamarin.Forms.Application App { get; private set; }

		// The page a person sees: the top page of the MainPage.
		public static Page CurrentPage
		{
			get { return Top(App?.MainPage); }
		}

		internal static void Load(Xamarin.Forms.Application app)
		{
			if (App != null)
			{
				App.PropertyChanged -= OnAppPropertyChanged;
				MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName);
			}
			App = app;
			app.PropertyChanged += OnAppPropertyChanged;
			MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, OnAlert);
			// The page shows once the activity is up, after its lifecycle calls.
			MainLooper.Post(ShowMainPage);
		}

		static Page Top(Page page)
		{
			while (page is NavigationPage navigationPage && navigationPage.CurrentPage != null)
				page = navigationPage.CurrentPage;
			return page;
		}

		static void OnAppPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(Xamarin.Forms.Application.MainPage))
				ShowMainPage();
		}

		static void ShowMainPage()
		{
			Page root = App.MainPage;
			if (root == shownRoot)
				return;
			if (shownRoot != null)
			{
				if (shownRoot is NavigationPage oldNavigation)
					oldNavigation.PropertyChanged -= OnNavigationPropertyChanged;
				shownRoot.SendDisappearing();
			}
			shownRoot = root;
			shownPage = Top(root);
			if (root == null)
				return;
			if (root is NavigationPage navigation)
				navigation.PropertyChanged += OnNavigationPropertyChanged;
			Enable(root);
			Enable(shownPage);
			// A container page passes Appearing on to its current page.
			root.SendAppearing();
		}

		static void OnNavigationPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName != NavigationPage.CurrentPageProperty.PropertyName || sender != shownRoot)
				return;
			Page page = Top(shownRoot);
			if (page == shownPage)
				return;
			shownPage?.SendDisappearing();
			shownPage = page;
			Enable(page);
			page.SendAppearing();
		}

		static void Enable(Page page)
		{
			page.IsPlatformEnabled = true;
			Render(page);
		}

		// Gives the element and its descendants their registered renderers, once each.
		public static void Render(Element element)
		{
			var elements = new List<Element> { element };
			elements.AddRange(element.Descendants());
			foreach (Element each in elements)
			{
				if (!(each is VisualElement) || renderers.TryGetValue(each, out _))
					continue;
				var renderer = Registrar.Registered.GetHandlerForObject<IRegisterable>(each) as IVisualElementRenderer;
				renderers.Add(each, renderer);
				renderer?.SetElement((VisualElement)each);
			}
		}

		static void OnAlert(Page page, AlertArguments arguments)
		{
			var dialog = new ShownDialog { Kind = "ALERT", Title = arguments.Title, Message = arguments.Message, Buttons = new List<string>() };
			if (arguments.Accept != null)
				dialog.Buttons.Add(arguments.Accept);
			if (arguments.Cancel != null)
				dialog.Buttons.Add(arguments.Cancel);
			dialog.Press = text =>
			{
				Screen.Dialogs.Remove(dialog);
				arguments.SetResult(arguments.Accept != null && text == arguments.Accept);
			};
			Screen.Dialogs.Add(dialog);
		}
	}
}
