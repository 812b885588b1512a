// A stand-in for Unity's engine: saved data, the device, the application, and Android's Java bridge
// with the network ranking SDK behind it (each call is kept and printed; nothing is sent).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// a plain text file of key=value lines, so that saved data is there at the next launch
		public static string path = "PlayerPrefs.txt";

		// read from the file each time, as a new launch would find it
		static Dictionary<string, int> Values()
		{
			Dictionary<string, int> values = new Dictionary<string, int>();
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					int eq = line.IndexOf('=');
					if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
				}
			}
			return values;
		}

		static void Save(Dictionary<string, int> values)
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in values) lines.Add(kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture));
			File.WriteAllLines(path, lines);
		}

		public static int GetInt(string key)
		{
			int value;
			return Values().TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> values = Values();
			values[key] = value;
			Save(values);
		}

		public static void DeleteAll()
		{
			Save(new Dictionary<string, int>());
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem = RuntimeInformation.OSDescription;
	}

	public enum SystemLanguage { English, Japanese }

	public static class Application
	{
		public static bool quitRequested;

		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
		}

		public static void Quit() { quitRequested = true; }
	}

	public class AndroidJavaObject
	{
		// every call made through the bridge: class or object, method, arguments
		public static List<string> calls = new List<string>();

		protected string class_name;

		public AndroidJavaObject(string class_name) { this.class_name = class_name; }

		protected void Record(string kind, string method, object[] args)
		{
			List<string> parts = new List<string>();
			foreach (object a in args) {
				parts.Add(a is string[] ? "[" + string.Join(",", (string[])a) + "]" : Convert.ToString(a, CultureInfo.InvariantCulture));
			}
			string line = class_name + " " + kind + " " + method + "(" + string.Join(", ", parts) + ")";
			calls.Add(line);
			Console.WriteLine("android: " + line);
		}

		public void Call(string method, params object[] args) { Record("Call", method, args); }

		public override string ToString() { return class_name; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string class_name) : base(class_name) { }

		public T GetStatic<T>(string field)
		{
			Record("GetStatic", field, new object[0]);
			return (T)(object)new AndroidJavaObject(class_name + "." + field);
		}

		public T CallStatic<T>(string method, params object[] args)
		{
			Record("CallStatic", method, args);
			return (T)(object)new AndroidJavaObject(class_name + "." + method + "()");
		}

		public void CallStatic(string method, params object[] args) { Record("CallStatic", method, args); }
	}
}
