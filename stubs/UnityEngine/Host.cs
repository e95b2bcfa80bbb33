// Stand-in for the Unity engine: the host API, the one surface Unity lacks. The example and the
// tests play Unity's part through it: scenes, assets, input, frames and settings.
using System;

namespace UnityEngine
{
	public static class UnityHost
	{
		// Ends every object, pending call and setting, as a fresh start of the player.
		public static void Reset(string playerPrefsFile = null)
		{
			Engine.Reset();
			Application.Reset();
			Application.scenes.Clear();
			Application.buildOrder.Clear();
			Resources.assets.Clear();
			Resources.built.Clear();
			Physics.Reset();
			Time.Reset();
			Input.fire1 = Input.lastFire1 = false;
			Input.keys.Clear();
			Input.mousePosition = Vector3.zero;
			PlayerPrefs.Reset(playerPrefsFile);
			Social.Active = null;
		}

		// Scenes get build indexes in the order they are registered.
		public static void RegisterScene(string name, Action builder)
		{
			Application.scenes[name] = builder;
			if (!Application.buildOrder.Contains(name)) Application.buildOrder.Add(name);
		}

		// The builder runs on the first Resources.Load of the path; what it makes is an asset,
		// outside the scene, until it is instantiated.
		public static void RegisterAsset(string resourcesPath, Func<Object> builder) { Resources.assets[resourcesPath] = builder; }

		public static void LoadScene(string name) { Application.LoadLevel(name); Application.LoadPending(); }

		public static void SetInput(bool fire1, Vector3 mousePosition, params KeyCode[] keys)
		{
			Input.fire1 = fire1;
			Input.mousePosition = mousePosition;
			Input.keys.Clear();
			Input.keys.UnionWith(keys);
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames && !Application.quitRequested; i++) Engine.Frame();
		}

		public static float FrameTime { get { return Time.step; } set { Time.step = value; } }
		public static bool QuitRequested { get { return Application.quitRequested; } }
		public static void SetDataPath(string path) { Application.dataPath = path; }
		public static void SetLanguage(SystemLanguage language) { Application.systemLanguage = language; }
		public static void SetRandomSeed(int seed) { Random.rng = new System.Random(seed); }
		public static void Quit() { PlayerPrefs.Save(); }
	}
}
