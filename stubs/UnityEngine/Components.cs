// Stand-in for the Unity engine (UnityEngine): the built-in components the game uses. No rendering
// and no physics simulation: cameras map points, colliders have bounds and trigger messages,
// animators, sounds and particles keep their play state in scaled time. Not Unity; see README.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Orthographic mapping; the camera looks along +z and ignores its rotation.
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public int cullingMask = -1;
		public RenderTexture targetTexture;
		public static Camera[] allCameras
		{
			get { return Array.FindAll(Array.ConvertAll(Object.FindObjectsOfType(typeof(Camera)), c => (Camera)c), c => c.enabled); }
		}
		float aspect { get { return (float)Screen.width / Screen.height; } }
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 p = transform.position;
			return new Vector3((w.x - p.x) / (2f * orthographicSize * aspect) + 0.5f, (w.y - p.y) / (2f * orthographicSize) + 0.5f, w.z - p.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 v = WorldToViewportPoint(w);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		// Hands the drawn image through the image effects on this camera, the last into targetTexture.
		public void Render()
		{
			RenderTexture source = new RenderTexture(Screen.width, Screen.height, 24);
			foreach (Component c in gameObject.GetComponents(typeof(MonoBehaviour)))
			{
				RenderTexture destination = new RenderTexture(Screen.width, Screen.height, 24);
				if (((Behaviour)c).enabled && Engine.CallRender(c, source, destination)) source = destination;
			}
			if (targetTexture != null) Graphics.Blit(source, targetTexture);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		/// <summary>
		/// Other collider types have an empty box here; Unity gives their shape's world bounds.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Rotation is ignored here; Unity's bounds enclose the rotated box.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public sealed class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		/// <summary>
		/// Each axis uses its own scale here; Unity scales the radius by the largest absolute scale
		/// component.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), BoxCollider.Abs(transform.lossyScale) * (2f * radius)); } }
	}

	public sealed class Rigidbody : Component { }

	public struct RaycastHit { }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// One fixed step: OnTriggerEnter/OnTriggerExit(Collider) go to both objects when a trigger
		// collider starts or stops overlapping another collider.
		internal static void Step()
		{
			List<Collider> all = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider))) if (((Collider)o).enabled) all.Add((Collider)o);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			// Unlike Unity, no Rigidbody is needed for trigger messages, and OnTriggerStay is
			// never sent.
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].bounds.Intersects(all[j].bounds))
						now.Add(all[i].GetInstanceID() < all[j].GetInstanceID() ? (all[i], all[j]) : (all[j], all[i]));
			foreach ((Collider, Collider) pair in now) if (!touching.Contains(pair)) Tell(pair, "OnTriggerEnter");
			foreach ((Collider, Collider) pair in new List<(Collider, Collider)>(touching))
				if (!now.Contains(pair)) Tell(pair, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Tell((Collider a, Collider b) pair, string message)
		{
			if (pair.a && pair.b && pair.a.gameObject.activeInHierarchy) pair.a.SendMessage(message, pair.b, SendMessageOptions.DontRequireReceiver);
			if (pair.a && pair.b && pair.b.gameObject.activeInHierarchy) pair.b.SendMessage(message, pair.a, SendMessageOptions.DontRequireReceiver);
		}
		internal static void Reset() { touching.Clear(); }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		internal virtual bool Contains(Vector2 p) { return false; }
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override bool Contains(Vector2 p)
		{
			Vector2 c = (Vector2)transform.position + offset;
			// Only the x scale counts here; Unity uses the larger absolute x or y scale.
			float r = radius * Math.Abs(transform.lossyScale.x);
			return (p - c).sqrMagnitude <= r * r;
		}
	}

	public static class Physics2D
	{
		// Where several colliders hold the point, the one whose object was activated last wins:
		// it lies on top of the others.
		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D best = null;
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider2D)))
			{
				Collider2D c = (Collider2D)o;
				if (c.enabled && c.Contains(point) && (best == null || c.gameObject.activeStamp > best.gameObject.activeStamp)) best = c;
			}
			return best;
		}
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
		public int nameHash;
		public bool IsName(string name) { return nameHash == Animator.StringToHash(name); }
	}

	// Plays one state at a time; its normalizedTime grows with scaled time and speed over the
	// clip length (1 s unless set).
	public sealed class Animator : Behaviour
	{
		public float clipLength = 1f;
		float playSpeed = 1f, normalized, lastTime;
		int state;

		public float speed { get { return playSpeed; } set { Catch(); playSpeed = value; } }
		void Catch() { normalized += (Time.time - lastTime) * playSpeed / clipLength; lastTime = Time.time; }
		public void Play(string stateName) { state = StringToHash(stateName); normalized = 0f; lastTime = Time.time; }
		/// <summary>
		/// Here a trigger plays the state of the same name at once; Unity sets a parameter for the
		/// controller's transitions.
		/// </summary>
		public void SetTrigger(string name) { Play(name); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Catch();
			return new AnimatorStateInfo { normalizedTime = normalized, nameHash = state };
		}
		public static int StringToHash(string name)
		{
			uint hash = 2166136261;
			foreach (char ch in name) hash = (hash ^ ch) * 16777619;
			return (int)hash;
		}
	}

	public sealed class AnimationState { }

	public sealed class AudioSource : Behaviour
	{
		public bool mute;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop; in Unity it turns false when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public sealed class ParticleSystem : Component
	{
		public float duration = 1f;
		bool playing;
		float startTime;
		public void Play() { playing = true; startTime = Time.time; }
		public void Stop() { playing = false; }
		/// <summary>
		/// Clear does nothing here, and IsAlive ends on Stop; in Unity, live particles outlast
		/// Stop.
		/// </summary>
		public void Clear() { }
		public bool IsAlive() { return playing && Time.time - startTime < duration; }
	}

	public sealed class GUIText : Behaviour { public string text = string.Empty; }

	public sealed class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class Texture : Object { }

	public sealed class RenderTexture : Texture
	{
		public int width, height;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		// The last material drawn into this texture, which stands for its image here.
		public Material lastMaterial;
	}

	public sealed class Shader : Object
	{
		public Shader(string name) { this.name = name; }
		/// <summary>
		/// Always true here; Unity reports false where the device cannot run the shader.
		/// </summary>
		public bool isSupported { get { return true; } }
	}

	public sealed class Material : Object
	{
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; name = shader.name; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
		public void SetVector(string name, Vector4 value) { vectors[name] = value; }
		public Vector4 GetVector(string name) { return vectors.TryGetValue(name, out Vector4 v) ? v : default(Vector4); }
	}

	public static class Graphics
	{
		public static void Blit(RenderTexture source, RenderTexture dest) { Blit(source, dest, null); }
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
		{
			if (dest != null) dest.lastMaterial = mat ?? source.lastMaterial;
		}
	}

	public sealed class Mesh : Object { public Vector2[] uv = new Vector2[0]; }

	public sealed class MeshFilter : Component
	{
		Mesh instance;
		/// <summary>
		/// Starts empty here; Unity's getter returns a copy of the shared mesh.
		/// </summary>
		public Mesh mesh { get { return instance ?? (instance = new Mesh()); } }
	}
}
