// Stands in for the phone itself: its network, its location providers and last fix, its id, the
// repeating alarms set through AlarmManager (all kept in device.json so they outlive a run), the
// shared preferences folder, and, while the program runs, the receivers registered with
// Context.RegisterReceiver. The launcher turns the network and location on or off, sends
// broadcasts and fires the alarm through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using Android.Content;
using Plugin.Connectivity;

namespace Android.StandIn
{
	public static class Device
	{
		internal class State
		{
			public bool Network { get; set; } = true;
			public bool Location { get; set; } = true;
			public double? Latitude { get; set; }
			public double? Longitude { get; set; }
			public string DeviceId { get; set; }
			public List<Alarm> Alarms { get; set; } = new List<Alarm>();
		}

		// A repeating alarm and the broadcast PendingIntent it delivers.
		internal class Alarm
		{
			public int RequestCode { get; set; }
			public string Receiver { get; set; }
			public string Action { get; set; }
			public string Type { get; set; }
			public long TriggerAtMillis { get; set; }
			public long IntervalMillis { get; set; }
		}

		class Registration
		{
			public Context Context;
			public BroadcastReceiver Receiver;
			public IntentFilter Filter;
		}

		static readonly object gate = new object();
		static readonly List<Registration> registrations = new List<Registration>();
		static State state;

		// <LocalApplicationData>/android-standin
		internal static string Folder
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "android-standin"); }
		}

		static string StateFile
		{
			get { return Path.Combine(Folder, "device.json"); }
		}

		// Reads the saved device once; a saved "network off" reaches the connectivity plugin, which
		// starts out connected.
		internal static void Load()
		{
			lock (gate)
			{
				if (state != null)
					return;
				state = File.Exists(StateFile) ? JsonSerializer.Deserialize<State>(File.ReadAllText(StateFile)) : new State();
			}
			if (!state.Network)
				CrossConnectivity.OnNetworkChanged(false);
		}

		static void Save()
		{
			Directory.CreateDirectory(Folder);
			string temp = StateFile + ".tmp";
			File.WriteAllText(temp, JsonSerializer.Serialize(state, new JsonSerializerOptions { WriteIndented = true }));
			File.Move(temp, StateFile, true);
		}

		public static void SetNetwork(bool on)
		{
			Load();
			lock (gate)
			{
				state.Network = on;
				Save();
			}
			CrossConnectivity.OnNetworkChanged(on);
		}

		// Both providers (gps and network) go on or off together.
		public static void SetLocation(bool on)
		{
			Load();
			lock (gate)
			{
				state.Location = on;
				Save();
			}
		}

		public static void SetLocation(double lat, double lon)
		{
			Load();
			lock (gate)
			{
				state.Location = true;
				state.Latitude = lat;
				state.Longitude = lon;
				Save();
			}
		}

		internal static bool NetworkOn
		{
			get
			{
				Load();
				lock (gate)
					return state.Network;
			}
		}

		internal static bool LocationOn
		{
			get
			{
				Load();
				lock (gate)
					return state.Location;
			}
		}

		// The last fix, or null when there has been none or the providers are off.
		internal static double[] LastFix
		{
			get
			{
				Load();
				lock (gate)
				{
					if (!state.Location || state.Latitude == null || state.Longitude == null)
						return null;
					return new[] { state.Latitude.Value, state.Longitude.Value };
				}
			}
		}

		// Made once, 15 digits like an IMEI, then kept.
		internal static string DeviceId
		{
			get
			{
				Load();
				lock (gate)
				{
					if (state.DeviceId == null)
					{
						var random = new Random();
						var id = new StringBuilder();
						id.Append(random.Next(1, 10));
						while (id.Length < 15)
							id.Append(random.Next(0, 10));
						state.DeviceId = id.ToString();
						Save();
					}
					return state.DeviceId;
				}
			}
		}

		// Replaces an alarm for the same PendingIntent, as AlarmManager does.
		internal static void SetAlarm(Alarm alarm)
		{
			Load();
			lock (gate)
			{
				state.Alarms.RemoveAll(a => Same(a, alarm));
				state.Alarms.Add(alarm);
				Save();
			}
		}

		internal static void CancelAlarm(Alarm alarm)
		{
			Load();
			lock (gate)
			{
				if (state.Alarms.RemoveAll(a => Same(a, alarm)) > 0)
					Save();
			}
		}

		static bool Same(Alarm a, Alarm b)
		{
			return a.RequestCode == b.RequestCode && a.Receiver == b.Receiver && a.Action == b.Action;
		}

		internal static void Register(Context context, BroadcastReceiver receiver, IntentFilter filter)
		{
			lock (gate)
				registrations.Add(new Registration { Context = context, Receiver = receiver, Filter = filter });
		}

		internal static void Unregister(Context context, BroadcastReceiver receiver)
		{
			lock (gate)
				registrations.RemoveAll(r => r.Context == context && r.Receiver == receiver);
		}

		// An activity that goes away takes the receivers it registered with it.
		internal static void UnregisterAll(Context context)
		{
			lock (gate)
				registrations.RemoveAll(r => r.Context == context);
		}

		// Sends the action to the receivers registered for it, on the main queue.
		public static void Broadcast(string action)
		{
			List<Registration> targets;
			lock (gate)
				targets = registrations.FindAll(r => r.Filter.HasAction(action));
			foreach (var target in targets)
			{
				var registration = target;
				MainLooper.Post(() => registration.Receiver.OnReceive(registration.Context, new Intent(action)));
			}
		}

		// Delivers each set alarm now, as if its time had come: a new instance of its receiver class
		// gets the alarm's intent on the main queue (an intent with only an action goes to the
		// receivers registered for it), and a repeating alarm moves on by its interval.
		public static void FireAlarm()
		{
			Load();
			List<Alarm> due;
			lock (gate)
			{
				due = new List<Alarm>(state.Alarms);
				foreach (var alarm in due)
					alarm.TriggerAtMillis += alarm.IntervalMillis;
				if (due.Count > 0)
					Save();
			}
			if (due.Count == 0)
			{
				Screen.Print(">> no alarm is set");
				return;
			}
			foreach (var alarm in due)
			{
				if (alarm.Receiver == null)
				{
					Broadcast(alarm.Action);
					continue;
				}
				var receiverType = FindType(alarm.Receiver);
				var intent = alarm.Action != null ? new Intent(alarm.Action) : new Intent(Android.App.Application.Context, receiverType);
				MainLooper.Post(() => ((BroadcastReceiver)Activator.CreateInstance(receiverType)).OnReceive(Android.App.Application.Context, intent));
			}
		}

		// The receiver's assembly is usually loaded already (the launched app); else by name.
		static Type FindType(string assemblyQualifiedName)
		{
			var name = assemblyQualifiedName.Split(new[] { ", " }, 2, StringSplitOptions.None);
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
				if (assembly.GetName().Name == name[1])
					return assembly.GetType(name[0], true);
			return Type.GetType(assemblyQualifiedName, true);
		}
	}
}
