// The stand-in engine's own members, which the real engine has no public name for: the host uses them to
// register scenes and placeholder assets, set a frame's input, step one frame and send the application's
// pause and quit. Everything else in this folder stands in for the engine's public API.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class StandIn
	{
		internal static readonly List<GameObject> s_Roots = new List<GameObject>();
		internal static readonly List<GameObject> s_Kept = new List<GameObject>();
		internal static readonly List<Component> s_PendingAwake = new List<Component>();
		internal static readonly List<Object> s_DestroyQueue = new List<Object>();
		internal static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		static string s_LevelToLoad;
		internal static bool s_Building;

		/// <summary>The folder that holds Resources' text files (.txt and .anim).</summary>
		public static string resourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>A scene is built by code: its builder makes the objects and sets their fields.</summary>
		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

		/// <summary>A placeholder asset that Resources.Load(path) returns. A GameObject leaves the scene and stays a prefab.</summary>
		public static void RegisterAsset(string path, Object asset)
		{
			if (asset is GameObject go) {
				go.transform.parent = null;
				s_Roots.Remove(go);
				foreach (Transform t in SelfAndDescendants(go.transform)) {
					t.gameObject.m_Asset = true;
					s_PendingAwake.RemoveAll(c => c.gameObject == t.gameObject);
				}
			}
			s_Assets[path] = asset;
		}

		/// <summary>Unloads the scene (all but what DontDestroyOnLoad kept) and builds the named one; then wakes it.</summary>
		public static void LoadScene(string name)
		{
			foreach (var go in s_Roots.ToArray()) if (!s_Kept.Contains(go)) DestroyNow(go);
			s_Building = true;
			try { s_Scenes[name](); } finally { s_Building = false; }
			FlushAwake();
			foreach (var go in s_Roots.ToArray()) if (go.activeInHierarchy) OnBecameActive(go);
		}

		internal static void RequestLoad(string name) { s_LevelToLoad = name; }

		/// <summary>This frame's input: the touches, and the mouse button and Fire1 going down or up at the position.</summary>
		public static void SetInput(Touch[] touches, Vector3 mousePosition, bool down, bool up, bool escape)
		{
			Input.s_Touches = touches ?? new Touch[0];
			Input.mousePosition = mousePosition;
			Input.s_Down = down;
			Input.s_Up = up;
			Input.s_Escape = escape;
		}

		/// <summary>One frame: Start, Update, animations, LateUpdate, then destroys and a requested level load.</summary>
		public static void Step()
		{
			FlushAwake();
			foreach (var mb in Behaviours()) {
				if (mb.m_Started || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
				mb.m_Started = true;
				Invoke(mb, "Start", null, false);
			}
			foreach (var mb in Behaviours()) if (mb.m_Started && mb.enabled && mb.gameObject.activeInHierarchy) Invoke(mb, "Update", null, false);
			foreach (var anim in Components<Animation>()) if (anim.enabled && anim.gameObject.activeInHierarchy) anim.Advance(Time.deltaTime);
			foreach (var mb in Behaviours()) if (mb.m_Started && mb.enabled && mb.gameObject.activeInHierarchy) Invoke(mb, "LateUpdate", null, false);
			foreach (var o in s_DestroyQueue.ToArray()) DestroyNow(o);
			s_DestroyQueue.Clear();
			SetInput(null, Input.mousePosition, false, false, false);
			if (s_LevelToLoad != null) {
				string level = s_LevelToLoad;
				s_LevelToLoad = null;
				LoadScene(level);
			}
		}

		/// <summary>Sends an application message (OnApplicationPause with true or false, OnApplicationQuit) to every script.</summary>
		public static void SendApplicationMessage(string methodName, object value)
		{
			foreach (var mb in Behaviours()) Invoke(mb, methodName, value, false);
		}

		internal static void FlushAwake()
		{
			while (s_PendingAwake.Count > 0) {
				Component c = s_PendingAwake[0];
				s_PendingAwake.RemoveAt(0);
				if (c is MonoBehaviour mb && !mb.m_Awoken && !mb.m_Destroyed) {
					mb.m_Awoken = true;
					Invoke(mb, "Awake", null, false);
				}
			}
		}

		internal static void OnBecameActive(GameObject go)
		{
			foreach (Transform t in SelfAndDescendants(go.transform)) {
				if (!t.gameObject.activeInHierarchy) continue;
				Animation anim = t.gameObject.GetComponent<Animation>();
				if (anim != null && anim.playAutomatically && anim.clip != null) anim.Play();
			}
		}

		internal static IEnumerable<Transform> SelfAndDescendants(Transform t)
		{
			yield return t;
			foreach (var c in t.m_Children.ToArray())
				foreach (var d in SelfAndDescendants(c)) yield return d;
		}

		internal static List<GameObject> AllObjects()
		{
			var list = new List<GameObject>();
			foreach (var root in s_Roots.ToArray())
				foreach (Transform t in SelfAndDescendants(root.transform)) list.Add(t.gameObject);
			return list;
		}

		static List<T> Components<T>() where T : Component
		{
			var list = new List<T>();
			foreach (var go in AllObjects()) list.AddRange(go.GetComponents<T>());
			return list;
		}
		static List<MonoBehaviour> Behaviours() { return Components<MonoBehaviour>(); }

		// The most derived method of that name, private or public, taking no argument or one.
		internal static bool Invoke(object target, string methodName, object value, bool withValue)
		{
			Type type = target.GetType();
			if (!s_Methods.TryGetValue((type, methodName), out MethodInfo m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType)
					foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == methodName && mi.GetParameters().Length <= (withValue || value != null ? 1 : 0)
							&& (m == null || mi.GetParameters().Length > m.GetParameters().Length)) m = mi;
				s_Methods[(type, methodName)] = m;
			}
			if (m == null) return false;
			try {
				m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
			} catch (TargetInvocationException e) {
				// As in the engine, an exception in a script is logged and the frame goes on.
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go) {
				foreach (Transform t in SelfAndDescendants(go.transform)) {
					t.gameObject.m_Destroyed = true;
					foreach (var c in t.gameObject.m_Components) c.m_Destroyed = true;
				}
				if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
				s_Roots.Remove(go);
				s_Kept.Remove(go);
			} else if (o is Component c) {
				c.m_Destroyed = true;
				c.gameObject.m_Components.Remove(c);
			} else {
				o.m_Destroyed = true;
			}
		}

		// A copy of the hierarchy; the fields the engine serializes are copied, with references
		// into the copied hierarchy pointed at the copies.
		internal static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(src.name);
			map[src] = copy;
			map[src.transform] = copy.transform;
			copy.tag = src.tag;
			copy.layer = src.layer;
			copy.m_ActiveSelf = src.m_ActiveSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localRotation = src.transform.localRotation;
			copy.transform.localScale = src.transform.localScale;
			foreach (var c in src.m_Components) {
				if (c is Transform) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.AttachComponent(nc);
				nc.CopyState(c);
				map[c] = nc;
			}
			foreach (var child in src.transform.m_Children) Clone(child.gameObject, copy.transform, map);
			if (parent == null) {
				foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
					if (pair.Key is Component oc && !(oc is Transform)) CopyFields(oc, (Component)pair.Value, map);
				foreach (var pair in map)
					if (pair.Value is Component nc && !(nc is Transform)) s_PendingAwake.Add(nc);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType) {
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && t.Namespace != "UnityEngine") continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (v is Array a) {
				var na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(na.GetValue(i), map), i);
				return na;
			}
			if (v is System.Collections.IList list && v.GetType().IsGenericType) {
				var nl = (System.Collections.IList)Activator.CreateInstance(v.GetType());
				foreach (var item in list) nl.Add(CopyValue(item, map));
				return nl;
			}
			return v;
		}
	}
}
