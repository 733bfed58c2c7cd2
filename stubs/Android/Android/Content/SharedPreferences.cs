// Stands in for Android.Content.ISharedPreferences and its editor: a key/value file of typed
// values, shared by everyone who opens it. An editor collects changes until Apply, which puts them
// in the shared values and writes the file (Android's XML layout) at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Android.Content
{
	public interface ISharedPreferences
	{
		ISharedPreferencesEditor Edit();
		string GetString(string key, string defValue);
		bool GetBoolean(string key, bool defValue);
		int GetInt(string key, int defValue);
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString(string key, string value);
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutInt(string key, int value);
		ISharedPreferencesEditor Remove(string key);
		void Apply();
	}

	internal class SharedPreferences : ISharedPreferences
	{
		static readonly Dictionary<string, SharedPreferences> opened = new Dictionary<string, SharedPreferences>();

		readonly string file;
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		SharedPreferences(string file)
		{
			this.file = file;
			if (!File.Exists(file))
				return;
			foreach (var element in XDocument.Load(file).Root.Elements())
			{
				string key = (string)element.Attribute("name");
				// Only string, boolean and int entries are read here, while Android also loads
				// long, float and string-set entries. Any other entry is skipped, so the next
				// Apply rewrites the file without it.
				switch (element.Name.LocalName)
				{
					case "string":
						values[key] = element.Value;
						break;
					case "boolean":
						values[key] = (bool)element.Attribute("value");
						break;
					case "int":
						values[key] = (int)element.Attribute("value");
						break;
				}
			}
		}

		// One instance per file for the whole process, as Android keeps it.
		internal static SharedPreferences Open(string file)
		{
			lock (opened)
			{
				SharedPreferences preferences;
				if (!opened.TryGetValue(file, out preferences))
				{
					preferences = new SharedPreferences(file);
					opened[file] = preferences;
				}
				return preferences;
			}
		}

		public ISharedPreferencesEditor Edit()
		{
			return new Editor(this);
		}

		// A value stored with another type throws, as Android's ClassCastException does.
		public string GetString(string key, string defValue)
		{
			lock (values)
			{
				object value;
				return values.TryGetValue(key, out value) ? (string)value : defValue;
			}
		}

		public bool GetBoolean(string key, bool defValue)
		{
			lock (values)
			{
				object value;
				return values.TryGetValue(key, out value) ? (bool)value : defValue;
			}
		}

		public int GetInt(string key, int defValue)
		{
			lock (values)
			{
				object value;
				return values.TryGetValue(key, out value) ? (int)value : defValue;
			}
		}

		// Called with the values locked.
		void Write()
		{
			var map = new XElement("map");
			foreach (var entry in values)
			{
				if (entry.Value is string)
					map.Add(new XElement("string", new XAttribute("name", entry.Key), entry.Value));
				else if (entry.Value is bool)
					map.Add(new XElement("boolean", new XAttribute("name", entry.Key), new XAttribute("value", (bool)entry.Value ? "true" : "false")));
				else
					map.Add(new XElement("int", new XAttribute("name", entry.Key), new XAttribute("value", entry.Value)));
			}
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			string temp = file + ".tmp";
			using (var writer = XmlWriter.Create(temp, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
				new XDocument(new XDeclaration("1.0", "utf-8", "yes"), map).Save(writer);
			File.Move(temp, file, true);
		}

		class Editor : ISharedPreferencesEditor
		{
			// a removal is kept as the editor itself, as Android's editor does
			readonly Dictionary<string, object> changes = new Dictionary<string, object>();
			readonly SharedPreferences preferences;

			public Editor(SharedPreferences preferences)
			{
				this.preferences = preferences;
			}

			public ISharedPreferencesEditor PutString(string key, string value)
			{
				lock (changes)
					changes[key] = value != null ? value : (object)this;
				return this;
			}

			public ISharedPreferencesEditor PutBoolean(string key, bool value)
			{
				lock (changes)
					changes[key] = value;
				return this;
			}

			public ISharedPreferencesEditor PutInt(string key, int value)
			{
				lock (changes)
					changes[key] = value;
				return this;
			}

			public ISharedPreferencesEditor Remove(string key)
			{
				lock (changes)
					changes[key] = this;
				return this;
			}

			public void Apply()
			{
				lock (changes)
				{
					lock (preferences.values)
					{
						foreach (var change in changes)
						{
							if (change.Value == this)
								preferences.values.Remove(change.Key);
							else
								preferences.values[change.Key] = change.Value;
						}
						preferences.Write();
					}
					changes.Clear();
				}
			}
		}
	}
}
