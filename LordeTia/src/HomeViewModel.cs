/*
 * Holds one onboarding page's data: its texts, image, button look, page kind flags, its own index
 * and the index of the page that follows.
 */
using Xamarin.Forms;

namespace LordeTia
{
	public class HomeViewModel : SwitcherPageBaseViewModel
	{

		public  HomeViewModel(){

		}


		public string Title { get; set; }
		public bool IsLoadOrDumpPage { get; set; }
		public bool IsWelcomePage { get; set; }
		public bool IsGettingStartedPage { get; set; }
		public string ButtonText { get; set; }
		public Color ButtonColor { get; set; }
		public string DescriptionText { get; set; }
		public string ImageSource { get; set; }

		public int PageIndex { get; set; }
		/// <summary>
		/// Index into the page list of the next page; the last page points to itself.
		/// </summary>
		public int GetNextStateIndex { get; set; }


	}
}
