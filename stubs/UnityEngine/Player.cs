// Stand-in for the Unity engine's player loop (not a Unity API): the host and the tests drive frames
// through it. Per frame, as Unity does: the device's messages (UnitySendMessage), Start for new
// behaviours, Update, Invoke, coroutines, LateUpdate, then the destroys and a pending level load.
// Time moves a fixed 1/40 s a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Player
	{
		static readonly List<GameObject> s_Roots = new List<GameObject>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string name, float time)> s_Invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Object> s_Destroys = new List<Object>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly List<string> s_SceneOrder = new List<string>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly List<Task> s_Requests = new List<Task>();
		static readonly List<(string receiver, string method, string message)> s_DeviceMessages = new List<(string, string, string)>();
		static List<MonoBehaviour> s_PendingAwake;
		static string s_PendingLevel;

		/// <summary>Registers a scene by name: build makes its root objects.</summary>
		public static void RegisterScene(string name, Action build)
		{
			if (!s_Scenes.ContainsKey(name)) s_SceneOrder.Add(name);
			s_Scenes[name] = build;
		}

		/// <summary>Drops every object, coroutine, scene and key: a fresh player.</summary>
		public static void Reset()
		{
			s_Roots.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear();
			s_Scenes.Clear(); s_SceneOrder.Clear(); s_PendingLevel = null; s_PendingAwake = null; QuitRequested = false;
			s_DeviceMessages.Clear(); AndroidJavaObject.TestPaid = false;
			Time.Reset(); Input.s_Keys.Clear(); Application.loadedLevelName = null; Application.loadedLevel = 0;
		}

		public static void RunSeconds(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.deltaTime);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			WaitRequests();
			Time.Advance();
			DeliverDeviceMessages();
			foreach (MonoBehaviour b in Behaviours())
				if (!b.m_Started && Live(b)) { b.m_Started = true; Call(b, "Start", null); }
			foreach (MonoBehaviour b in Behaviours())
				if (Live(b)) Call(b, "Update", null);
			foreach (var inv in s_Invokes.ToArray())
			{
				if (inv.time > Time.time || !s_Invokes.Contains(inv)) continue;
				s_Invokes.Remove(inv);
				if (inv.owner) Call(inv.owner, inv.name, null);
			}
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (!c.owner) c.done = true;
				if (!c.done && c.Ready()) Step(c);
			}
			s_Coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour b in Behaviours())
				if (Live(b)) Call(b, "LateUpdate", null);
			FlushDestroys();
			Input.s_Keys.Clear();
			if (s_PendingLevel != null) LoadNow();
		}

		static bool Live(Behaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		/// <summary>Every object in the tree below go, go first.</summary>
		public static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform.m_Children.ToArray())
				foreach (GameObject c in Tree(t.gameObject)) yield return c;
		}
		public static IEnumerable<GameObject> Roots() { return s_Roots.ToArray(); }
		internal static void AddRoot(GameObject go) { s_Roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

		static List<MonoBehaviour> Behaviours()
		{
			return s_Roots.ToArray().SelectMany(Tree).Where(g => g.activeInHierarchy)
				.SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).ToList();
		}

		// ---- messages -------------------------------------------------------------------------

		internal static MethodInfo Find(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
			return s_Methods[(type, name)] = m;
		}

		/// <summary>Calls a message on one component as Unity does; a thrown exception is logged, as Unity logs it.</summary>
		internal static bool Call(Component c, string name, object value)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) };
			try
			{
				object ret = m.Invoke(c, args);
				if (ret is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + c.GetType().Name + "." + name + ")\n" + e.InnerException.StackTrace);
				if (ThrowExceptions) throw;
			}
			return true;
		}

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;

		/// <summary>Set by the tests: an exception in a script fails the test instead of being logged.</summary>
		public static bool ThrowExceptions;

		static object Convert(object value, Type to)
		{
			if (value == null) return to.IsValueType ? Activator.CreateInstance(to) : null;
			if (to.IsInstanceOfType(value)) return value;
			if (value is string s && to.IsEnum) return Enum.Parse(to, s);
			// A string is parsed into an enum and other values are changed into the parameter's
			// type, so a device message "3" reaches an int parameter as 3; Unity's SendMessage
			// does not convert an argument of the wrong type.
			return System.Convert.ChangeType(value, to, System.Globalization.CultureInfo.InvariantCulture);
		}

		// ---- life cycle -----------------------------------------------------------------------

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
				if (go.GetComponent(r.m_Type0) == null) AddComponent(go, r.m_Type0);
			bool outer = s_PendingAwake == null;
			if (outer) s_PendingAwake = new List<MonoBehaviour>();
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour mb) s_PendingAwake.Add(mb);
			// Unity's AddComponent leaves null reference fields null; here they get new child
			// objects, as a prefab would, before Awake runs.
			Fill(c, new List<Type> { type });
			if (outer) AwakePending();
			return c;
		}

		/// <summary>
		/// As a prefab would: each null public or [SerializeField] field of a GameObject or Component
		/// type gets a new child object, named after the field, that carries that component.
		/// </summary>
		static void Fill(Component c, List<Type> chain)
		{
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				Type t = f.FieldType;
				if (f.GetValue(c) is Object o && o) continue;
				if (t != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || chain.Contains(t))) continue;
				var child = new GameObject(f.Name);
				child.transform.parent = c.transform;
				if (t == typeof(GameObject)) { f.SetValue(c, child); continue; }
				if (t == typeof(Transform)) { f.SetValue(c, child.transform); continue; }
				var made = (Component)Activator.CreateInstance(t);
				made.gameObject = child;
				child.m_Components.Add(made);
				if (made is MonoBehaviour mb) s_PendingAwake.Add(mb);
				f.SetValue(c, made);
				chain.Add(t);
				Fill(made, chain);
				chain.RemoveAt(chain.Count - 1);
			}
		}

		/// <summary>The fields Unity serializes: public ones and [SerializeField] ones, of the whole class chain.</summary>
		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)))
						yield return f;
		}

		static void AwakePending()
		{
			List<MonoBehaviour> list = s_PendingAwake;
			s_PendingAwake = null;
			foreach (MonoBehaviour b in list)
				if (b && b.gameObject.activeInHierarchy) Activate(b);
		}

		static void Activate(MonoBehaviour b)
		{
			if (!b.m_Awoken) { b.m_Awoken = true; Call(b, "Awake", null); }
			if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
		}

		/// <summary>After SetActive or a parent change: OnEnable/OnDisable where the active state moved.</summary>
		internal static void RefreshActive(GameObject changed)
		{
			foreach (GameObject go in Tree(changed).ToArray())
			{
				bool now = go.activeInHierarchy;
				if (now == go.m_WasActive) continue;
				go.m_WasActive = now;
				foreach (MonoBehaviour b in go.m_Components.OfType<MonoBehaviour>().ToArray())
				{
					if (now) Activate(b);
					else
					{
						if (b.enabled && b.m_Awoken) Call(b, "OnDisable", null);
						StopCoroutines(b);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb && mb.m_Awoken && b.gameObject.activeInHierarchy)
				Call(b, b.enabled ? "OnEnable" : "OnDisable", null);
		}

		internal static void QueueDestroy(Object obj) { if (!s_Destroys.Contains(obj)) s_Destroys.Add(obj); }

		static void FlushDestroys()
		{
			while (s_Destroys.Count > 0)
			{
				Object obj = s_Destroys[0];
				s_Destroys.RemoveAt(0);
				if (obj) DestroyNow(obj);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj is Component c)
			{
				Finish(c);
				c.gameObject.m_Components.Remove(c);
				return;
			}
			var go = (GameObject)obj;
			foreach (GameObject g in Tree(go).Reverse().ToArray())
				foreach (Component comp in g.m_Components.ToArray()) Finish(comp);
			if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform); else RemoveRoot(go);
			foreach (GameObject g in Tree(go).ToArray()) g.m_Destroyed = true;
		}

		static void Finish(Component c)
		{
			if (c is MonoBehaviour b && b.m_Awoken)
			{
				if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
				Call(b, "OnDestroy", null);
				StopCoroutines(b);
			}
			c.m_Destroyed = true;
		}

		/// <summary>
		/// Makes an object a prefab asset, as a project's prefab is: it stays asleep (inactive), and
		/// Instantiate makes active copies of it.
		/// </summary>
		public static void MarkAsset(GameObject go)
		{
			go.SetActive(false);
			go.m_IsAsset = true;
		}

		/// <summary>Instantiate: a deep copy of the object tree, its serialized fields copied and references inside the tree pointed at the copies; a prefab inside the tree stays a prefab in the copy.</summary>
		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			bool outer = s_PendingAwake == null;
			if (outer) s_PendingAwake = new List<MonoBehaviour>();
			GameObject copy = CloneTree(src, null, map);
			copy.name = src.name + "(Clone)";
			if (src.m_IsAsset) copy.SetActive(true);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component from)
					foreach (FieldInfo f in Fields(from.GetType()))
						f.SetValue(pair.Value, Remap(f.GetValue(from), map));
			if (outer) AwakePending();
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.m_IsAsset = parent != null && src.m_IsAsset;
			if (parent != null) go.transform.parent = parent;
			go.m_WasActive = go.activeInHierarchy;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				var made = (Component)Activator.CreateInstance(c.GetType());
				made.gameObject = go;
				go.m_Components.Add(made);
				if (made is MonoBehaviour mb) s_PendingAwake.Add(mb);
				map[c] = made;
			}
			foreach (Transform t in src.transform.m_Children.ToArray())
				if (!t.m_Destroyed) CloneTree(t.gameObject, go.transform, map);
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return o && map.TryGetValue(o, out Object to) ? to : value;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		/// <summary>
		/// The device side's UnitySendMessage: the message reaches the named object at the start of
		/// the next frame, as Unity delivers the messages Java sends.
		/// </summary>
		internal static void UnitySendMessage(string receiver, string method, string message)
		{
			s_DeviceMessages.Add((receiver, method, message));
		}

		static void DeliverDeviceMessages()
		{
			var messages = s_DeviceMessages.ToArray();
			s_DeviceMessages.Clear();
			foreach (var m in messages)
			{
				GameObject target = GameObject.Find(m.receiver);
				if (target == null) Debug.LogError("UnitySendMessage: no object " + m.receiver + " for " + m.method);
				else target.SendMessage(m.method, m.message, SendMessageOptions.DontRequireReceiver);
			}
		}

		// ---- coroutines and Invoke ------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.wait = null;
			while (c.stack.Count > 0 && !c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogError(e.GetType().Name + ": " + e.Message + " (coroutine of " + c.owner.GetType().Name + ")\n" + e.StackTrace);
					c.done = true;
					if (ThrowExceptions) throw;
					return;
				}
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) c.wait = Time.time + w.m_Seconds;
				else c.wait = y;
				return;
			}
			c.done = true;
		}

		static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Coroutines)
				if (c.owner == (object)owner)
					c.done = true;
		}

		internal static void Invoke(MonoBehaviour owner, string name, float time) { s_Invokes.Add((owner, name, Time.time + time)); }

		/// <summary>Requests in flight are let finish before the next frame, as a fast network would (at most 30 s).</summary>
		static void WaitRequests()
		{
			Task[] pending = s_Requests.ToArray();
			s_Requests.Clear();
			if (pending.Length > 0) Task.WaitAll(pending, TimeSpan.FromSeconds(30));
		}

		// ---- levels ---------------------------------------------------------------------------

		internal static void LoadLevel(string name)
		{
			if (!s_Scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			s_PendingLevel = name;
		}

		/// <summary>Loads the first registered scene at once: the player's start.</summary>
		public static void LoadFirstScene() { s_PendingLevel = s_SceneOrder[0]; LoadNow(); }

		static void LoadNow()
		{
			string name = s_PendingLevel;
			s_PendingLevel = null;
			foreach (GameObject root in s_Roots.ToArray())
				if (!root.m_KeepOnLoad) Destroy(root);
			FlushDestroys();
			Application.loadedLevelName = name;
			Application.loadedLevel = s_SceneOrder.IndexOf(name);
			s_Scenes[name]();
			foreach (MonoBehaviour b in Behaviours())
				Call(b, "OnLevelWasLoaded", Application.loadedLevel);
		}

		static void Destroy(Object o) { QueueDestroy(o); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;

		internal bool Ready()
		{
			if (!owner || !owner.gameObject.activeInHierarchy) return false;
			if (wait is float until) return Time.time >= until;
			if (wait is Coroutine other) return other.done;
			if (wait is WWW www) return www.isDone;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
}
