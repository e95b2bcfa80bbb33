// Stand-in for the Unity engine (UnityEngine): the runtime behind the object model -- lifecycle,
// messages by reflection, coroutines, invokes, Instantiate and the frame loop. Not Unity; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static bool buildingAsset;
		internal static List<Component> deferred;
		internal static long stampCounter;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			deferred = null;
		}

		// ---- messages ----
		static MethodInfo Find(Type type, string name, bool hasArg)
		{
			string key = type.FullName + ":" + name + ":" + hasArg;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo zero = null, one = null;
				foreach (MethodInfo m in t.GetMethods(All))
					if (m.Name == name && !m.IsGenericMethodDefinition)
					{
						int n = m.GetParameters().Length;
						if (n == 0 && zero == null) zero = m;
						if (n == 1 && one == null) one = m;
					}
				found = hasArg ? one ?? zero : zero ?? one;
			}
			methods[key] = found;
			return found;
		}

		internal static bool Has(object target, string name) { return Find(target.GetType(), name, false) != null; }

		// Calls a method by name; an exception is logged and ends only this call.
		internal static object Call(object target, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = Find(target.GetType(), name, hasArg);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}
		internal static bool CallRender(Component c, RenderTexture source, RenderTexture destination)
		{
			for (Type t = c.GetType(); t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(All))
					if (m.Name == "OnRenderImage" && m.GetParameters().Length == 2)
					{
						try { m.Invoke(c, new object[] { source, destination }); }
						catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
						return true;
					}
			return false;
		}

		internal static void Send(GameObject go, string name, object value, SendMessageOptions options, int direction)
		{
			List<Component> receivers = new List<Component>();
			if (direction < 0) Collect(go.transform, typeof(MonoBehaviour), false, receivers);
			else
				for (Transform t = go.transform; t != null; t = direction > 0 ? t.parent : null)
					if (t.gameObject.activeInHierarchy) receivers.AddRange(t.gameObject.GetComponents(typeof(MonoBehaviour)));
			bool received = false;
			foreach (Component c in receivers)
			{
				if (c.destroyed || Find(c.GetType(), name, true) == null) continue;
				received = true;
				object result = Call(c, name, value, true);
				if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine, name);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Collect<T>(Transform t, Type type, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.GetComponents(type)) found.Add((T)(object)c);
			foreach (Transform child in t.children.ToArray()) Collect(child, type, includeInactive, found);
		}

		// ---- lifecycle ----
		internal static void Created(Component c)
		{
			if (c.go.isAsset) return;
			if (deferred != null) deferred.Add(c);
			else if (c.go.activeInHierarchy) Awaken(c);
		}

		static void Awaken(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			Call(c, "Awake");
			if (!c.destroyed && c is Behaviour b && b.enabled && c.go.activeInHierarchy) Call(c, "OnEnable");
		}

		internal static void Flush(List<Component> list)
		{
			foreach (Component c in list) if (c.go.activeInHierarchy) Awaken(c);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeFlag == value) return;
			bool was = go.activeInHierarchy;
			go.activeFlag = value;
			if (value) go.activeStamp = ++stampCounter;
			ActiveChanged(go, was);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (go.isAsset || go.destroyed || go.activeInHierarchy == was) return;
			List<Component> all = new List<Component>();
			Collect(go.transform, typeof(Component), true, all);
			foreach (Component c in all)
			{
				if (!ActiveBetween(c.go, go)) continue;
				if (!was)
				{
					if (!c.awoken) Awaken(c);
					else if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
				}
				else
				{
					if (c is Behaviour b && b.enabled && c.awoken) Call(c, "OnDisable");
					StopCalls(c);
				}
			}
		}

		static bool ActiveBetween(GameObject g, GameObject top)
		{
			for (Transform t = g.transform; t.gameObject != top; t = t.parentT)
				if (!t.gameObject.activeFlag) return false;
			return true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray()) Remove(c, active);
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c) { Remove(c, c.go.activeInHierarchy); c.go.components.Remove(c); }
			else obj.destroyed = true;
		}

		static void Remove(Component c, bool active)
		{
			if (c.awoken && active && c is Behaviour b && b.enabled) Call(c, "OnDisable");
			if (c.awoken) Call(c, "OnDestroy");
			c.destroyed = true;
			StopCalls(c);
		}

		// Ends the component's coroutines and pending invokes.
		static void StopCalls(Component c)
		{
			coroutines.ForEach(r => { if (r.owner == c) r.done = true; });
			invokes.RemoveAll(i => i.owner == c);
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original)
		{
			if (original is ScriptableObject so)
			{
				ScriptableObject copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
				CopyFields(so, copy, new Dictionary<Object, Object>(), false);
				copy.name = so.name + "(Clone)";
				return copy;
			}
			GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> outer = deferred;
			bool asset = buildingAsset;
			buildingAsset = false;
			deferred = outer ?? new List<Component>();
			GameObject clone = Clone(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component oc) CopyFields(oc, pair.Value, map, oc.GetType().Namespace != null && oc.GetType().Namespace.StartsWith("UnityEngine"));
			List<Component> mine = deferred;
			deferred = outer;
			buildingAsset = asset;
			if (outer == null) Flush(mine);
			return map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.activeFlag = source.activeFlag;
			map[source] = clone;
			map[source.transform] = clone.transform;
			if (parent != null) { clone.transform.parentT = parent; parent.children.Add(clone.transform); }
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = clone;
				clone.components.Add(copy);
				map[c] = copy;
				Created(copy);
			}
			foreach (Transform child in source.transform.children) Clone(child.gameObject, clone.transform, map);
			return clone;
		}

		static readonly object Skip = new object();

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool engineType)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All))
				{
					if (f.IsInitOnly || f.IsNotSerialized || (f.Name == "awoken" || f.Name == "started") && t.Namespace == "UnityEngine") continue;
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), true);
					if (!serialized && !engineType) continue;
					object v = CopyValue(f.GetValue(from), map);
					if (v == Skip) { if (engineType) f.SetValue(to, f.GetValue(from)); continue; }
					f.SetValue(to, v);
				}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), map); copy.SetValue(e == Skip ? a.GetValue(i) : e, i); }
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) { object c = CopyValue(e, map); copy.Add(c == Skip ? e : c); }
				return copy;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t))
			{
				object copy = RuntimeHelpers.GetUninitializedObject(t);
				for (Type b = t; b != null; b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(All))
					{
						object e = CopyValue(f.GetValue(v), map);
						f.SetValue(copy, e == Skip ? f.GetValue(v) : e);
					}
				return copy;
			}
			return Skip;
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, name = name };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			if (c.lastFrame == Time.frameCount) return false;
			object w = c.waitFor;
			if (w is WaitForSeconds s) return Time.time >= s.resumeAt;
			if (w is Coroutine other) return other.done;
			if (w is WWW www) return www.isDone;
			return true;
		}

		static void Advance(Coroutine c)
		{
			c.lastFrame = Time.frameCount;
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; break; }
				if (c.done) break;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) c.done = true;
					continue;
				}
				object w = top.Current;
				if (w is WaitForSeconds s) s.resumeAt = Time.time + s.seconds;
				if (w is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitFor = w;
				break;
			}
			if (c.done) coroutines.Remove(c);
		}

		// ---- frame ----
		internal static void Frame()
		{
			Time.Advance();
			foreach (MonoBehaviour b in Live())
				if (!b.started && Live(b))
				{
					b.started = true;
					if (Call(b, "Start") is IEnumerator routine) StartCoroutine(b, routine, "Start");
				}
			// Unity runs FixedUpdate and the physics step once for each fixed timestep that has
			// passed, which may be none or several in a frame; here both run exactly once in every
			// frame with a positive time scale.
			if (Time.timeScale > 0f)
			{
				Each("FixedUpdate");
				Physics.Step();
			}
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				if (Ready(c)) Advance(c);
			}
			foreach (Invocation i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || Time.time < i.time) continue;
				if (!i.owner || !i.owner.gameObject.activeInHierarchy) { invokes.Remove(i); continue; }
				if (i.repeat > 0f) i.time += i.repeat; else invokes.Remove(i);
				Call(i.owner, i.method);
			}
			Each("LateUpdate");
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (Time.time >= d.Value) { destroyQueue.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
			Application.LoadPending();
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour m) list.Add(m);
			return list;
		}
		static bool Live(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.go.activeInHierarchy; }

		static void Each(string name)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && Live(b) && Has(b, name)) Call(b, name);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal int lastFrame = -1;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float resumeAt;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
