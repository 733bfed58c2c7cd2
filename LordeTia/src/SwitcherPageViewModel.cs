using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace LordeTia
{

	/// <summary>
	/// Gives a grid one equal star column per page, e.g. three pages yield three columns each a
	/// third wide.
	/// </summary>
	public class SpacingConverter : IValueConverter
	{
		
		public object Convert(object value, Type targetType, object parameter,System.Globalization.CultureInfo culture)
		{
			// A null or differently typed value makes this null, and the loop then throws.
			var viewModel = value as IEnumerable<HomeViewModel>;

            ColumnDefinitionCollection columnDefinitionCollection = new ColumnDefinitionCollection();
			foreach (HomeViewModel ignored in viewModel)
			{
				columnDefinitionCollection.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
			}
			return columnDefinitionCollection;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}


	public class SwitcherPageViewModel : SwitcherPageBaseViewModel
	{

		public int currentPageIndex = 0;

		/// <summary>
		/// Static, so it is shared by every instance; each constructor replaces the handler with
		/// its own, so only the newest instance takes the tap.
		/// </summary>
		public static EventHandler onNextButtonTap { get; set; }

		IEnumerable<HomeViewModel> _pages;
		HomeViewModel _currentPage;

		public IEnumerable<HomeViewModel> Pages
		{
			get { return _pages; }
			set
			{
				SetObservableProperty(ref _pages, value);
				// Resets to the first page on each assignment, or to null when the sequence is
				// empty.
				CurrentPage = Pages.FirstOrDefault();
			}
		}

		public HomeViewModel CurrentPage
		{
			get { return _currentPage; }
			set
			{

				// Saves the index of the page being left, even when the same page is set again;
				// moving from 1 to 2 saves 1. The constructor sets the resumed page directly, so
				// the stored step is kept.
				if (_currentPage != null)
				{
					UserDefaultsHandler handler = new UserDefaultsHandler();   
					handler.setOnBoardingState(_currentPage.PageIndex);
				}

				SetObservableProperty(ref _currentPage, value);

			}
		}


		public SwitcherPageViewModel(OnBoardingPageEnum initialPage)
		{
			Pages = new List<HomeViewModel>
			{


				new HomeViewModel
				{
					DescriptionText = LordeTia.Language.AppLanguageResources.WelcomeScreenDescription,
					IsLoadOrDumpPage = false,
					IsWelcomePage = true,
					IsGettingStartedPage = false,
					ImageSource = UIConstants.WelcomeOnBoardingScreenImage,
					PageIndex = 0,
					GetNextStateIndex = 1
				},
				new HomeViewModel
				{
					DescriptionText = LordeTia.Language.AppLanguageResources.LoadActionWalkthourghDescription,
					IsLoadOrDumpPage = true,
					IsWelcomePage = false,
					IsGettingStartedPage = false,
					ButtonText = LordeTia.Language.AppLanguageResources.OnBoardingLoadText,
					ImageSource = UIConstants.LoadOnBoardingScreenImage,
					PageIndex = 1,
					ButtonColor = Color.FromRgb(254, 181, 182),
					GetNextStateIndex = 2
				},

				new HomeViewModel
				{
					DescriptionText = LordeTia.Language.AppLanguageResources.DumpActionWalkthourghDescription,
					IsLoadOrDumpPage = true,
					IsWelcomePage = false,
					IsGettingStartedPage = true,
					ButtonText = LordeTia.Language.AppLanguageResources.OnBoardingDumpText,
					ImageSource = UIConstants.DumpOnBoardingScreenImage,
					PageIndex = 2,
					ButtonColor = Color.FromRgb(168,203,255),
					GetNextStateIndex = 2
				}
			};


			_currentPage = Pages.ElementAt((int)initialPage);
			onNextButtonTap = onNextPage;

		}


		public void onNextPage(object sender, EventArgs e)
		{
			// The dump page is the last one; its GetNextStateIndex points to itself, so this branch
			// finishes instead of advancing.
			if(CurrentPage.PageIndex == (int)OnBoardingPageEnum.DUMP_PAGE){
				UserDefaultsHandler handler = new UserDefaultsHandler();   
				handler.setOnBoardingComplete();
				App.ApplicationInstance.ShowDefaultPage();
			}else{
				UserDefaultsHandler handler = new UserDefaultsHandler();   
				handler.setOnBoardingState(_currentPage.PageIndex);
				CurrentPage = Pages.ElementAt(CurrentPage.GetNextStateIndex);
			}
		}



	}
}
