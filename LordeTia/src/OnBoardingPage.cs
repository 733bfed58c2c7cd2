/*
 * Builds a full-screen onboarding screen that starts at the requested page. It binds a new view
 * model as the context, fills the parent with a carousel and lays a row of page dots over the
 * carousel's bottom edge. Both the carousel and the dots bind to Pages and CurrentPage. The
 * carousel binds CurrentPage two-way, so a swipe writes the new page back to the view model, and
 * the dots follow it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;

namespace LordeTia
{
	public class OnBoardingPage : ContentPage
	{
		RelativeLayout relativeLayout;
		CarouselLayout.IndicatorStyleEnum _indicatorStyle;
		SwitcherPageViewModel viewModel;

		public OnBoardingPage(int pagetobeDisplayed)
		{
			// The int becomes the page enum, which the view model uses as an index into its three
			// pages; values outside 0 to 2 make its ElementAt call throw.
			viewModel = new SwitcherPageViewModel((OnBoardingPageEnum)pagetobeDisplayed);
			//Set Context
			BindingContext = viewModel;
			//Create the relative layout
			relativeLayout = new RelativeLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
			//Create carousel layout
			var carouselLayout = CreatePagesCarousel();

			//Create page indicators
			var indicatorContainer = CreatePagerIndicatorContainer();

			//Add carousel layout to relative layout
			relativeLayout.Children.Add(carouselLayout,
				Constraint.RelativeToParent((parent) => { return parent.X; }),
				Constraint.RelativeToParent((parent) => { return parent.Y; }),
				Constraint.RelativeToParent((parent) => { return parent.Width; }),
				Constraint.RelativeToParent((parent) => { return parent.Height; })
			);

			//Add page indicators
			relativeLayout.Children.Add(indicatorContainer,
				Constraint.Constant(0),
				Constraint.RelativeToView(carouselLayout, (parent, sibling) =>
				{
					// Keeps the 18-high dot row flush with the carousel's bottom: for a carousel
					// 600 high, the row's Y is 582.
					return sibling.Height - 18;
				}),
				Constraint.RelativeToParent((parent) => { return parent.Width; }),
				Constraint.Constant(18)
			);

			Content = relativeLayout;
		}

		private CarouselLayout CreatePagesCarousel()
		{
			var carousel = new CarouselLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				IndicatorStyle = _indicatorStyle,

			};

			// Each page view model in Pages is shown through its own WelcomeOnBoardView.
			carousel.ItemTemplate = new DataTemplate(typeof(WelcomeOnBoardView));
			carousel.SetBinding(CarouselLayout.ItemsSourceProperty, "Pages");
			carousel.SetBinding(CarouselLayout.SelectedItemProperty, "CurrentPage", BindingMode.TwoWay);

			return carousel;
		}

		private View CreatePagerIndicatorContainer()
		{
			var indicatorContainer = new StackLayout();

			indicatorContainer.Children.Add(CreatePagerIndicators());

			return indicatorContainer;
		}

		private View CreatePagerIndicators()
		{
			var pagerIndicators = new PagerIndicatorDots { DotSize = 5, DotColor = Color.Black };

			pagerIndicators.SetBinding(PagerIndicatorDots.ItemsSourceProperty, "Pages");
			pagerIndicators.SetBinding(PagerIndicatorDots.SelectedItemProperty, "CurrentPage");

			return pagerIndicators;
		}
	}
}
