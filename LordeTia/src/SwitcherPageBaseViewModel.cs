/*
 * Base for the onboarding view models: it raises change notifications for bindings and has an
 * Initialize hook that, unless overridden, completes at once.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace LordeTia
{

	public class SwitcherPageBaseViewModel : INotifyPropertyChanged
	{
		

		public INavigation Navigation { get; set; }

		virtual internal Task Initialize(params object[] args)
		{
			return Task.FromResult(0);
		}

		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged == null)
			{
				return;
			}

			PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Uses the type's default equality, so setting an equal value changes nothing and raises
		/// no event.
		/// </summary>
		protected void SetObservableProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
			{
				return;
			}

			field = value;
			OnPropertyChanged(propertyName);
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
