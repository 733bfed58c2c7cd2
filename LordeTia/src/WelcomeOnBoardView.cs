/*
 * Builds one onboarding screen whose content comes from data binding: an image fills the top half,
 * and below it sit a pair of header labels, a colored action button, a description label and a
 * bottom get-started button. Each child is placed with RelativeLayout constraints worked out from
 * the parent's size. Three boolean binding paths decide which controls show, so the same view can
 * present welcome, load/dump or getting-started content depending on its BindingContext. Both
 * buttons send their clicks through onNextPage to the static
 * SwitcherPageViewModel.onNextButtonTap.
 */
using System;
using Xamarin.Forms;
using LordeTia.Language;
namespace LordeTia
{
    public class WelcomeOnBoardView : ContentView
    {
        /// <summary>
        /// Layout constants shared by the constraints below. ButtonHeightRequest is used as a
        /// control height, as a constraint height and as a vertical offset, so changing it also
        /// moves the description label and the bottom button.
        /// </summary>
        public static readonly Thickness ButtonMargin = new Thickness(20, 20, 20, 20);
        public static readonly int ButtonHeightRequest = 80;
        public static readonly int ButtonWidthRequest = 120;
        /// <summary>
        /// Gap unit for the layout: the image extends one unit past the vertical midpoint, and the
        /// header labels start two units below it.
        /// </summary>
        public static readonly int MinSpaceBetweenTwoViews = 18;
        public static readonly int ImageBottomMargin = 15;
        public static readonly Color GetStartedButtonColor = Color.FromRgb(80, 174, 85);
        public WelcomeOnBoardView()
        {
            BackgroundColor = Color.White;
            // RelativeLayout re-runs each child's constraint lambdas when the parent's size
            // changes, so every position below follows the parent's current width and height.
            RelativeLayout relativeLayout = new RelativeLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            var onBoardImageView = new Image
            {
                AutomationId = "OnboardImageId",
                Margin = new Thickness(0, 0, 0, WelcomeOnBoardView.ImageBottomMargin),
            };
            // Image at x 0, y 0, full parent width, height H/2 + 18. For a parent 800 high it
            // covers 0 to 418.
            relativeLayout.Children.Add(onBoardImageView,
                                    Constraint.Constant(0),
                                    Constraint.Constant(0),
                                    Constraint.RelativeToParent((parent) =>
                                    {
                                        return parent.Width;
                                    }),
                                    Constraint.RelativeToParent((parent) =>
                                    {
                                        return parent.Height / 2 + MinSpaceBetweenTwoViews;
                                    }));

            var headerLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                AutomationId = "HeaderLabelId",
                Text = AppLanguageResources.OnBoardingTitle,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.WordWrap,
                FontSize = 18,
                TextColor = Color.Gray,
            };
            // Header top is computed from the parent's height alone as H/2 + 36, which is 436 for
            // H = 800, with a fixed height of 40 and full width.
            relativeLayout.Children.Add(headerLabel,
                                  Constraint.Constant(0),
                          Constraint.RelativeToView(onBoardImageView,
                                                     (parent, sibling) =>
                                                     {
                                                         return parent.Height / 2 + 2 * MinSpaceBetweenTwoViews;
                                                     }),
                                    Constraint.RelativeToParent((parent) =>
                                    {
                                        return parent.Width;
                                    }),
                                    Constraint.Constant(40)
                                   );

            var headerSubTitleLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                AutomationId = "HeaderSubLabelId",
                Text = StringConstants.appName,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.WordWrap,
                FontSize = 18,
                TextColor = Color.Gray,
            };
            // Subtitle top is H/2 + 56, which is 456 for H = 800. That is 20 below the header's
            // top, with the same fixed height of 40.
            relativeLayout.Children.Add(headerSubTitleLabel,
                                  Constraint.Constant(0),
                          Constraint.RelativeToView(onBoardImageView,
                                                     (parent, sibling) =>
                                                     {
                                                         return parent.Height / 2 + 20 + 2 * MinSpaceBetweenTwoViews;
                                                     }),
                                    Constraint.RelativeToParent((parent) =>
                                    {
                                        return parent.Width;
                                    }),
                                    Constraint.Constant(40)
                                   );
            // WidthRequest of 120 sits alongside a layout width constraint equal to the parent
            // width, and HorizontalOptions Center applies inside that constrained width.
            var LoadDumpButton = new Button
            {
                HorizontalOptions = LayoutOptions.Center,
                Margin = WelcomeOnBoardView.ButtonMargin,
                HeightRequest = WelcomeOnBoardView.ButtonHeightRequest,
                WidthRequest = ButtonWidthRequest,
                TextColor = Color.White,
                AutomationId = "LoadDumpBtnId",
            };

            // Action button top is H/2 + 18, which is 418 for H = 800, the bottom edge of the
            // image. Its height is constrained to ButtonHeightRequest (80).
            relativeLayout.Children.Add(LoadDumpButton,
                                    Constraint.Constant(0),
                                    Constraint.RelativeToView(onBoardImageView,
                                                              (parent, sibling) =>
                                                              {
                                                                  return parent.Height / 2 + MinSpaceBetweenTwoViews;
                                                              }),
                                    Constraint.RelativeToParent((parent) =>
                                    {
                                        return parent.Width;
                                    }),
                                    Constraint.Constant(ButtonHeightRequest)
                                   );
            var descriptionLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                LineBreakMode = LineBreakMode.WordWrap,
                AutomationId = "DescriptionLabelId",
                Margin = new Thickness(5),
                TextColor = Color.Gray,
                FontSize = 18,
            };
            // Description top is H/2 + 36 + 80, which is 516 for H = 800, and its height is 80. It
            // therefore starts below the header band and below the action button's bottom at 498.
            relativeLayout.Children.Add(descriptionLabel,
                                        Constraint.Constant(0),
                                        Constraint.RelativeToView(onBoardImageView,
                                                                  (parent, sibling) =>
                                                                  {
                                                                      return parent.Height / 2 + 2 * MinSpaceBetweenTwoViews + WelcomeOnBoardView.ButtonHeightRequest;
                                                                  }),
                                        Constraint.RelativeToParent((parent) =>
                                        {
                                            return parent.Width;
                                        }),
                                        Constraint.Constant(ButtonHeightRequest)
                                       );
            var GetStartedButton = new Button
            {
                Text = AppLanguageResources.GetStartedButtonText,
                HorizontalOptions = LayoutOptions.Fill,
                BackgroundColor = GetStartedButtonColor,
                Margin = ButtonMargin,
                HeightRequest = WelcomeOnBoardView.ButtonHeightRequest,
                TextColor = Color.White,
                AutomationId = "GetStartedBtnId",
            };
            // Bottom button top is H - (18 + 80), which is 702 for H = 800. With a height of 80 it
            // ends at 782, leaving an 18-unit gap above the parent's bottom edge.
            relativeLayout.Children.Add(GetStartedButton,
                                       Constraint.Constant(0),
                                       Constraint.RelativeToView(onBoardImageView,
                                                                 (parent, sibling) =>
                                                                 {
                                                                     return parent.Height - (MinSpaceBetweenTwoViews + WelcomeOnBoardView.ButtonHeightRequest);
                                                                 }),
                                       Constraint.RelativeToParent((parent) =>
                                       {
                                           return parent.Width;
                                       }),
                                       Constraint.Constant(ButtonHeightRequest));


            // Visibility comes from three separate boolean paths on the BindingContext. The view
            // does not enforce any exclusivity itself; which controls show together depends on the
            // values the context reports.
            LoadDumpButton.SetBinding(IsVisibleProperty, "IsLoadOrDumpPage");
            headerLabel.SetBinding(IsVisibleProperty, "IsWelcomePage");
            headerSubTitleLabel.SetBinding(IsVisibleProperty, "IsWelcomePage");
            GetStartedButton.SetBinding(IsVisibleProperty, "IsGettingStartedPage");

            // The action button's label and color, the image and the description text are all
            // supplied by the context. Only the header label, the subtitle and the get-started
            // button carry fixed text.
            LoadDumpButton.SetBinding(Button.TextProperty, "ButtonText");
            LoadDumpButton.SetBinding(Button.BackgroundColorProperty, "ButtonColor");
            onBoardImageView.SetBinding(Image.SourceProperty, "ImageSource");

            descriptionLabel.SetBinding(Label.TextProperty, "DescriptionText");

            // Both buttons share one handler. Since it is attached rather than replaced,
            // constructing the view once gives each button exactly one subscription.
            GetStartedButton.Clicked += onNextPage;
            LoadDumpButton.Clicked += onNextPage;
            Content = relativeLayout;

        }

        /// <summary>
        /// Ignores the incoming sender and args. It passes this view and EventArgs.Empty instead,
        /// so the receiver cannot tell which of the two buttons was tapped.
        /// </summary>
        public void onNextPage(object sender, EventArgs e)
        {
            SwitcherPageViewModel.onNextButtonTap(this, EventArgs.Empty);
        }
    }
}
