// Stand-in for the Unity engine (UnityEngine): time, scenes, resources, saved preferences, input,
// logging, file downloads, attributes and enums. Not Unity; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using LitJson;

namespace UnityEngine
{
	public static class Time
	{
		internal static float step = 0.02f;
		public static int frameCount { get; private set; }
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// This follows deltaTime and so timeScale, unlike Unity, where fixedDeltaTime is its own
		/// setting that timeScale does not change.
		/// </summary>
		public static float fixedDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get { return step; } }
		public static float timeScale { get; set; } = 1f;
		internal static void Advance()
		{
			frameCount++;
			deltaTime = step * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { frameCount = 0; time = deltaTime = 0f; timeScale = 1f; }
	}

	public delegate void LogCallback(string condition, string stackTrace, LogType type);
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> buildOrder = new List<string>();
		static string pending;
		static bool pendingAdditive;
		internal static bool quitRequested;
		public static string dataPath { get; internal set; } = AppContext.BaseDirectory;
		public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
		public static string loadedLevelName { get; private set; } = string.Empty;
		public static event LogCallback logMessageReceived;

		public static void LoadLevel(string name) { pending = name; pendingAdditive = false; }
		public static void LoadLevel(int index) { LoadLevel(buildOrder[index]); }
		public static void LoadLevelAdditive(string name) { pending = name; pendingAdditive = true; }
		public static void Quit() { quitRequested = true; PlayerPrefs.Save(); }

		internal static void LoadPending()
		{
			if (pending == null) return;
			string name = pending;
			pending = null;
			if (!pendingAdditive)
			{
				loadedLevelName = name;
				foreach (GameObject go in Engine.objects.ToArray())
					if (go.transform.parentT == null && !go.transform.root.gameObject.keep) Engine.DestroyNow(go);
			}
			// A name with no registered builder throws KeyNotFoundException here, while Unity logs
			// an error and does not throw.
			Build(scenes[name]);
		}

		internal static void Build(Action builder)
		{
			List<Component> outer = Engine.deferred;
			Engine.deferred = new List<Component>();
			try { builder(); }
			finally
			{
				List<Component> built = Engine.deferred;
				Engine.deferred = outer;
				Engine.Flush(built);
			}
		}

		internal static void Reset() { pending = null; quitRequested = false; loadedLevelName = string.Empty; logMessageReceived = null; }
		internal static void Log(LogType type, string message, string trace)
		{
			Console.WriteLine("[" + type + "] " + message);
			logMessageReceived?.Invoke(message, trace, type);
		}
	}

	public static class Debug
	{
		/// <summary>
		/// These three pass an empty stack trace to logMessageReceived, while Unity normally passes
		/// the trace of the call.
		/// </summary>
		public static void Log(object message) { Application.Log(LogType.Log, Convert.ToString(message), string.Empty); }
		public static void LogWarning(object message) { Application.Log(LogType.Warning, Convert.ToString(message), string.Empty); }
		public static void LogError(object message) { Application.Log(LogType.Error, Convert.ToString(message), string.Empty); }
		public static void LogException(Exception e) { Application.Log(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace); }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Func<Object>> assets = new Dictionary<string, Func<Object>>();
		internal static readonly Dictionary<string, Object> built = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type)
		{
			// A cached or registered asset comes back whatever type is asked for, while Unity's
			// Load(path, type) gives only an asset of that type; the generic Load turns a mismatch
			// into null through its as cast.
			if (built.TryGetValue(path, out Object asset)) return asset;
			if (assets.TryGetValue(path, out Func<Object> build))
			{
				bool outer = Engine.buildingAsset;
				Engine.buildingAsset = true;
				try { asset = built[path] = build(); }
				finally { Engine.buildingAsset = outer; }
				return asset;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!typeof(ScriptableObject).IsAssignableFrom(type) || !File.Exists(file)) return null;
			ScriptableObject so = (ScriptableObject)Read(JsonMapper.ToObject(File.ReadAllText(file)), type);
			so.name = Path.GetFileName(path);
			Engine.Call(so, "OnEnable");
			return built[path] = so;
		}

		// Unity's serializer rules: serialized fields by name (and public settable properties, which
		// a table's ToJson writes), enums as numbers, missing lists, arrays and serializable classes
		// come back empty.
		static object Read(JsonData data, Type type)
		{
			if (type == typeof(string)) return data == null ? string.Empty : (string)data;
			if (type.IsEnum) return Enum.ToObject(type, data == null ? 0 : (int)data);
			if (type.IsPrimitive)
			{
				if (data == null) return Activator.CreateInstance(type);
				object v = data.IsDouble ? (double)data : data.IsLong ? (long)data : data.IsBoolean ? (object)(bool)data : (int)data;
				return Convert.ChangeType(v, type);
			}
			if (type.IsArray)
			{
				Type e = type.GetElementType();
				Array a = Array.CreateInstance(e, data != null && data.IsArray ? data.Count : 0);
				for (int i = 0; i < a.Length; i++) a.SetValue(Read(data[i], e), i);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				if (data != null && data.IsArray)
					for (int i = 0; i < data.Count; i++) list.Add(Read(data[i], type.GetGenericArguments()[0]));
				return list;
			}
			object obj = Create(type);
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
					JsonData value = Member(data, f.Name);
					if (value != null || (f.GetValue(obj) == null && Serializable(f.FieldType))) f.SetValue(obj, Read(value, f.FieldType));
				}
			foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				JsonData value = Member(data, p.Name);
				if (value != null && p.CanWrite && p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(Object)) p.SetValue(obj, Read(value, p.PropertyType));
			}
			return obj;
		}

		static bool Serializable(Type t)
		{
			return t == typeof(string) || t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsClass && t.IsDefined(typeof(SerializableAttribute), false);
		}

		static JsonData Member(JsonData data, string name)
		{
			return data != null && data.IsObject && data.ContainsKey(name) ? data[name] : null;
		}

		static object Create(Type type)
		{
			if (typeof(ScriptableObject).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type, true);
			foreach (ConstructorInfo c in type.GetConstructors())
			{
				ParameterInfo[] ps = c.GetParameters();
				if (Array.TrueForAll(ps, p => p.ParameterType.IsPrimitive))
					return c.Invoke(Array.ConvertAll(ps, p => Activator.CreateInstance(p.ParameterType)));
			}
			return RuntimeHelpers.GetUninitializedObject(type);
		}
	}

	public static class PlayerPrefs
	{
		internal static string file;
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (file != null && File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
						{
							int tab = line.LastIndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save()
		{
			if (file == null || values == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(file, lines);
		}
		internal static void Reset(string path) { file = path; values = null; }
	}

	public static class Input
	{
		internal static bool fire1, lastFire1;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only "Fire1" can ever be pressed here and every other name gives false, while Unity
		/// reads the project's input settings and throws for a button name they lack.
		/// </summary>
		public static bool GetButton(string buttonName) { return buttonName == "Fire1" && fire1; }
		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && !fire1 && lastFire1; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		internal static void EndFrame() { lastFire1 = fire1; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 720;
		public static int height { get; internal set; } = 1280;
	}

	// Reads file urls and plain paths at once; other schemes answer with an error.
	public sealed class WWW
	{
		readonly string url;
		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (path.StartsWith("//")) path = path.Substring(1);
			try { bytes = url.Contains("://") && !url.StartsWith("file://") ? null : File.ReadAllBytes(path); }
			catch (Exception e) { error = e.Message; }
			if (bytes == null && error == null) error = "unsupported url: " + url;
			isDone = true;
		}
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString(bytes); } }
		public AssetBundle assetBundle { get { return error == null ? new AssetBundle(url) : null; } }
	}

	// A bundle here is the set of assets the host registered under the bundle's url.
	public sealed class AssetBundle : Object
	{
		readonly string url;
		internal AssetBundle(string url) { this.url = url; }
		public Object Load(string name) { return Resources.Load(url + "/" + name); }
		public Object[] LoadAll()
		{
			List<Object> all = new List<Object>();
			foreach (string path in Resources.assets.Keys) if (path.StartsWith(url + "/")) all.Add(Resources.Load(path));
			return all.ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
	public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32 }
	public enum SystemLanguage { English = 10, Korean = 23, Unknown = 42 }
}
