// Stands in for the Device.PlatformServices that Xamarin.Forms.Platform.Android installs: the main
// thread is the stand-in's MainLooper queue, timers run on it in real time, an opened URI is printed
// as a person would see the browser open, and sizes are those of a phone.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.StandIn;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
	class AndroidPlatformServices : IPlatformServices
	{
		static readonly HttpClient http = new HttpClient();

		public bool IsInvokeRequired
		{
			get { return !MainLooper.IsMainThread; }
		}

		public string RuntimePlatform
		{
			get { return Device.Android; }
		}

		public OSAppTheme RequestedTheme
		{
			get { return OSAppTheme.Light; }
		}

		public void BeginInvokeOnMainThread(Action action)
		{
			MainLooper.Post(action);
		}

		public Ticker CreateTicker()
		{
			return new LooperTicker();
		}

		public Assembly[] GetAssemblies()
		{
			return AppDomain.CurrentDomain.GetAssemblies();
		}

		public string GetHash(string input)
		{
			return GetMD5Hash(input);
		}

		public string GetMD5Hash(string input)
		{
			byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
			return Convert.ToHexString(hash).ToLowerInvariant();
		}

		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
		{
			switch (size)
			{
				case NamedSize.Micro:
					return 10;
				case NamedSize.Small:
					return 14;
				case NamedSize.Medium:
					return 17;
				case NamedSize.Large:
					return 22;
				case NamedSize.Body:
					return 16;
				case NamedSize.Caption:
					return 12;
				case NamedSize.Header:
					return 96;
				case NamedSize.Subtitle:
					return 16;
				case NamedSize.Title:
					return 24;
				default:
					return 14;
			}
		}

		public Color GetNamedColor(string name)
		{
			return Color.Default;
		}

		public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
		{
			HttpResponseMessage response = await http.GetAsync(uri, cancellationToken);
			return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync(cancellationToken) : null;
		}

		public IIsolatedStorageFile GetUserStoreForApplication()
		{
			throw new NotSupportedException("The app keeps no Forms isolated storage.");
		}

		public void OpenUriAction(Uri uri)
		{
			Screen.Print(">> open " + uri.AbsoluteUri);
		}

		public void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			Action tick = null;
			tick = () =>
			{
				if (callback())
					MainLooper.PostDelayed(tick, interval);
			};
			MainLooper.PostDelayed(tick, interval);
		}

		public void QuitApplication()
		{
			// Android offers no way to quit a Forms app; the activity stays.
		}

		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
		{
			// A text view is as wide as its text in a 14-point font, one line high.
			string text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text ?? "";
			var size = new Size(Math.Min(widthConstraint, Math.Max(40, text.Length * 8)), view is Image ? 40 : 20);
			return new SizeRequest(size);
		}
	}

	// Animation frames, every 16 ms on the main queue while anything animates.
	class LooperTicker : Ticker
	{
		bool enabled;

		protected override void EnableTimer()
		{
			if (enabled)
				return;
			enabled = true;
			MainLooper.PostDelayed(Tick, TimeSpan.FromMilliseconds(16));
		}

		protected override void DisableTimer()
		{
			enabled = false;
		}

		void Tick()
		{
			if (!enabled)
				return;
			SendSignals();
			if (enabled)
				MainLooper.PostDelayed(Tick, TimeSpan.FromMilliseconds(16));
		}
	}

	// A 360 x 640 phone at 3x, held upright.
	class AndroidDeviceInfo : DeviceInfo
	{
		public AndroidDeviceInfo()
		{
			CurrentOrientation = DeviceOrientation.Portrait;
		}

		public override Size PixelScreenSize
		{
			get { return new Size(1080, 1920); }
		}

		public override Size ScaledScreenSize
		{
			get { return new Size(360, 640); }
		}

		public override double ScalingFactor
		{
			get { return 3; }
		}
	}

	// The theme's system styles, which Application asks DependencyService for.
	class ResourcesProvider : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources()
		{
			var dictionary = new ResourceDictionary();
			dictionary[Device.Styles.TitleStyleKey] = TextStyle(NamedSize.Large);
			dictionary[Device.Styles.SubtitleStyleKey] = TextStyle(NamedSize.Medium);
			dictionary[Device.Styles.BodyStyleKey] = TextStyle(NamedSize.Default);
			dictionary[Device.Styles.CaptionStyleKey] = TextStyle(NamedSize.Small);
			dictionary[Device.Styles.ListItemTextStyleKey] = TextStyle(NamedSize.Default);
			dictionary[Device.Styles.ListItemDetailTextStyleKey] = TextStyle(NamedSize.Small);
			return dictionary;
		}

		static Style TextStyle(NamedSize size)
		{
			var style = new Style(typeof(Label));
			style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(size, typeof(Label)) });
			return style;
		}
	}
}
