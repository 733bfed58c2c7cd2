/*
 * Base class for view models. It tracks whether its view is showing, runs one-time start logic on
 * the first appearance, raises property-change notifications, and sends analytics events tagged
 * with the subclass's category.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using LordeTia.Language;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LordeTia
{
	public abstract class ViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Each subclass supplies the category that sendAnalyticEvent attaches to every event it
		/// sends.
		/// </summary>
		public  abstract AnalyticsEventConstants.AnalyticsEventCategory getEventCategoryName();

		public bool IsVisible {
			get;
			private set;
		}

		bool started;

		public virtual void Init (object args)
		{
		}

		protected virtual void OnStart ()
		{

		}

		public virtual void OnAppearing ()
		{
			IsVisible = true;

			// The flag lets OnStart run only on the first appearance. Because started is set after
			// OnStart returns, an exception in OnStart leaves the flag false, and the next
			// appearance tries again.
			if (!started) {
				OnStart ();
				started = true;
			}
		}

		public virtual void OnDisappearing ()
		{
			IsVisible = false;
		}

		/// <summary>
		/// Occurs when property changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Triggers the property changed event handler for the given property.
		/// </summary>
		/// <param name="propertyName">Property name.</param>
		protected void OnPropertyChanged ([CallerMemberName] string propertyName = null)
		{
			if (PropertyChanged != null) {
				PropertyChanged (this, new PropertyChangedEventArgs (propertyName));
			}
		}


		public void sendAnalyticEvent(AnalyticsEventConstants.AnalyticsEventAction eventAction, string label){
			// Builds the event from this view model's category, the given action and the label,
			// and passes this view model as the sender.
			AnalyticsEventManager.AnalyticTrackedEvent (this, new AnalyticEventArgs(this.getEventCategoryName(),eventAction, label));
		}
	}


}
