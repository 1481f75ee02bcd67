// Stand-in for the game engine's object model and frame loop, not the engine itself: objects, components,
// messages, coroutines, levels and time, only as far as the game's scripts, the example and the tests use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string m_Name;
		internal bool destroyed;

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		/// <summary>
		/// Destroys at once in this stub, so the object compares equal to null straight after the
		/// call; Unity delays destruction until after the current frame's update loop.
		/// </summary>
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		/// <summary>
		/// Also works on a child object here: at a level load the child is detached to the root and
		/// kept, while Unity keeps only root objects and warns for children.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go) go.kept = true;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Find<T>().ToArray(); }
		public static T FindObjectOfType<T>() where T : Object { List<T> l = Engine.Find<T>(); return l.Count > 0 ? l[0] : null; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, asset, kept;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.owner = this;
			components.Add(transform);
			Engine.Register(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			Engine.ActivationChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
			Component c = Engine.CreateComponent(this, type);
			Engine.FillEmpty(c, 0);
			if (activeInHierarchy && Engine.Live(this)) Engine.WakeComponent(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { foreach (Component c in components) if (c is T) return (T)(object)c; return default(T); }
		public T[] GetComponents<T>() { List<T> l = new List<T>(); foreach (Component c in components) if (c is T) l.Add((T)(object)c); return l.ToArray(); }
		public T GetComponentInChildren<T>() { T[] all = GetComponentsInChildren<T>(); return all.Length > 0 ? all[0] : default(T); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> l = new List<T>();
			Collect(this, l, includeInactive);
			return l.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> l, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components) if (c is T) l.Add((T)(object)c);
			foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, l, includeInactive);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		internal override string GetName() { return owner.name; }
		internal override void SetName(string value) { owner.name = value; }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool m_Enabled = true;
		internal bool isOn;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (awoken && !destroyed && owner.activeInHierarchy) Engine.SetOn(this, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time }); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done, endOfFrame;
		internal float due;
		internal int frame;
		internal long seq;
		internal Coroutine inner;
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform m_Parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return m_Parent; } set { SetParent(value); } }
		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			if (m_Parent != null) m_Parent.children.Remove(this);
			m_Parent = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
			Engine.ActivationChanged(gameObject, was);
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return m_Parent == null ? m : m_Parent.localToWorldMatrix * m;
			}
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.localToWorldMatrix.MultiplyPoint3x4(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
	}

	/// The engine's part that the example and the tests drive: the world, the frame loop and the levels.
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		internal class Pending { public MonoBehaviour owner; public string method; public float due; }
		internal static List<Pending> invokes = new List<Pending>();
		static List<GameObject> objects = new List<GameObject>();
		static List<Component> components = new List<Component>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Action> later = new List<Action>();
		static Dictionary<int, KeyValuePair<string, Action>> levels = new Dictionary<int, KeyValuePair<string, Action>>();
		static List<GameObject> held;
		static int pendingLevel = -1;
		static long seq;
		static float fixedTime;
		internal static bool inFixed;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static void Register(GameObject go) { objects.Add(go); if (held != null) held.Add(go); }

		internal static bool IsAsset(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent) if (t.gameObject.asset) return true;
			return false;
		}
		internal static bool Live(GameObject go) { return held == null && !go.destroyed && !IsAsset(go); }

		public static void MarkAsset(GameObject go) { go.asset = true; }

		// For the stand-ins of outside services: runs the action at the start of the next frame.
		public static void Later(Action action) { later.Add(action); }

		public static void Build(Action build)
		{
			List<GameObject> outer = held;
			held = new List<GameObject>();
			List<GameObject> created = held;
			try { build(); }
			finally { held = outer; }
			if (outer != null) { outer.AddRange(created); return; }
			foreach (GameObject go in created)
				if (!go.destroyed && go.activeInHierarchy && !IsAsset(go))
					foreach (Component c in go.components.ToArray()) WakeComponent(c);
		}

		public static void RegisterLevel(int index, string name, Action build) { levels[index] = new KeyValuePair<string, Action>(name, build); }
		internal static int LevelIndex(string name)
		{
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> l in levels) if (l.Value.Key == name) return l.Key;
			Debug.LogError("Level '" + name + "' is not registered");
			return -1;
		}
		internal static void RequestLevel(int index)
		{
			if (levels.ContainsKey(index)) pendingLevel = index;
			else Debug.LogError("Level " + index + " is not registered");
		}

		static void LoadPending()
		{
			int index = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || go.transform.parent != null || go.kept || IsAsset(go)) continue;
				foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
					if (t.gameObject.kept) t.SetParent(null);
				Destroy(go);
			}
			Application.loadedLevel = index;
			Build(levels[index].Value);
			Broadcast("OnLevelWasLoaded", index);
		}

		internal static Component CreateComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			components.Add(c);
			return c;
		}

		internal static void WakeComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed || !mb.owner.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			if (mb.m_Enabled && !mb.isOn && !mb.destroyed && mb.owner.activeInHierarchy) SetOn(mb, true);
		}

		internal static void SetOn(Behaviour b, bool on)
		{
			if (b.isOn == on || !(b is MonoBehaviour)) { b.isOn = on; return; }
			b.isOn = on;
			Send((MonoBehaviour)b, on ? "OnEnable" : "OnDisable");
		}

		internal static void ActivationChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || !Live(go)) return;
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
			{
				if (t.gameObject.activeInHierarchy != now) continue;
				foreach (Component c in t.gameObject.components.ToArray())
				{
					if (now) WakeComponent(c);
					else if (c is Behaviour && ((Behaviour)c).isOn) SetOn((Behaviour)c, false);
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
					foreach (Component c in t.gameObject.components.ToArray()) Destroy(c);
				foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Behaviour && ((Behaviour)comp).isOn) SetOn((Behaviour)comp, false);
				if (comp.awoken && comp is MonoBehaviour) Send((MonoBehaviour)comp, "OnDestroy");
				// Destroying a Transform only marks it destroyed here and leaves it on its object;
				// Unity refuses with an error and destroys nothing.
				if (!(comp is Transform)) comp.owner.components.Remove(comp);
			}
			obj.destroyed = true;
		}

		// Instantiate: copies the hierarchy, then its serialized fields, with references into the copy (and the targets of
		// delegates, as the engine keeps them by target and method) pointed at the copy.
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> outer = held, mine = new List<GameObject>();
			held = mine;
			GameObject copy;
			try
			{
				copy = CopyObject(src, null, map);
				foreach (KeyValuePair<object, object> p in map)
					if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			}
			finally { held = outer; }
			if (outer != null) outer.AddRange(mine);
			copy.name = src.name + "(Clone)";
			if (position.HasValue) { copy.transform.localPosition = position.Value; copy.transform.localRotation = rotation; }
			if (held == null) ActivationChanged(copy, false);
			return map[original] as Object;
		}
		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name);
			go.active = src.active;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			if (parent != null) { parent.children.Add(t); SetParentField(t, parent); }
			foreach (Component c in src.components) if (!(c is Transform) && !c.destroyed) map[c] = CreateComponent(go, c.GetType());
			foreach (Transform child in src.transform.children) CopyObject(child.gameObject, t, map);
			return go;
		}
		static FieldInfo parentField = typeof(Transform).GetField("m_Parent", BindingFlags.Instance | BindingFlags.NonPublic);
		static void SetParentField(Transform t, Transform parent) { parentField.SetValue(t, parent); }

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
						yield return f;
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsClass && t.IsSerializable && !t.IsAbstract && t != typeof(object);
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			object mapped;
			Delegate d = v as Delegate;
			if (d != null) return d.Target is Object && map.TryGetValue(d.Target, out mapped) ? Delegate.CreateDelegate(d.GetType(), mapped, d.Method) : v;
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Array a = v as Array;
			if (a != null)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in list) copy.Add(CopyValue(o, map));
				return copy;
			}
			object obj = New(v.GetType());
			CopyFields(v, obj, map);
			return obj;
		}

		static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		// What the engine's serializer leaves in a new component: no null arrays, lists, strings or serializable classes.
		internal static void FillEmpty(object o, int depth)
		{
			if (depth > 4) return;
			foreach (FieldInfo f in SerializedFields(o.GetType()))
			{
				if (f.GetValue(o) != null) continue;
				Type t = f.FieldType;
				object v = null;
				if (t == typeof(string)) v = "";
				else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
				else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)) { v = New(t); FillEmpty(v, depth + 1); }
				if (v != null) f.SetValue(o, v);
			}
		}

		static MethodInfo FindMethod(Type type, string name, int argc)
		{
			string key = type.FullName + "." + name + "/" + argc;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argc) { found = m; break; }
			methods[key] = found;
			return found;
		}

		internal static bool Send(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
			if (m == null) return false;
			try { m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		public static void Broadcast(string method, params object[] args)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && !mb.destroyed && mb.owner.activeInHierarchy && Live(mb.owner)) Send(mb, method, args);
			}
		}

		internal static List<T> Find<T>() where T : Object
		{
			List<T> l = new List<T>();
			foreach (GameObject go in objects)
			{
				if (go.destroyed || !go.activeInHierarchy || IsAsset(go)) continue;
				if (go is T) l.Add(go as T);
				foreach (Component c in go.components) if (c is T) l.Add(c as T);
			}
			return l;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { co.done = true; return; }
			object y = co.routine.Current;
			co.seq = ++seq;
			co.frame = Time.frameCount;
			co.endOfFrame = y is WaitForEndOfFrame;
			co.inner = y as Coroutine;
			co.due = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0f;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			long phase = ++seq;
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.owner.activeInHierarchy) { co.done = true; continue; }
				if (co.seq >= phase || co.endOfFrame != endOfFrame) continue;
				if (co.inner != null ? !co.inner.done : (co.due > Time.time || (!endOfFrame && co.frame >= Time.frameCount))) continue;
				Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Each(string message)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.started && mb.isOn && !mb.destroyed && mb.owner.activeInHierarchy) Send(mb, message);
			}
		}

		public static void Frame()
		{
			Time.frameCount++;
			// Every frame advances by exactly FrameTime times timeScale here, where Unity measures
			// the real time between frames.
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Action[] due = later.ToArray();
			later.Clear();
			foreach (Action a in due)
			{
				try { a(); }
				catch (Exception e) { Debug.LogException(e); }
			}
			for (bool any = true; any; )
			{
				any = false;
				foreach (Component c in components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.started || !mb.isOn || mb.destroyed || !mb.owner.activeInHierarchy) continue;
					mb.started = any = true;
					Send(mb, "Start");
				}
			}
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedTime -= Time.fixedDeltaTime;
				inFixed = true;
				Each("FixedUpdate");
				foreach (Rigidbody rb in Find<Rigidbody>()) rb.Step();
				Physics.Step();
				inFixed = false;
			}
			Each("Update");
			foreach (Pending p in invokes.ToArray())
			{
				if (p.due > Time.time) continue;
				invokes.Remove(p);
				if (!p.owner.destroyed) Send(p.owner, p.method);
			}
			RunCoroutines(false);
			Each("LateUpdate");
			RunCoroutines(true);
			components.RemoveAll(c => c.destroyed);
			objects.RemoveAll(o => o.destroyed);
			if (pendingLevel >= 0) LoadPending();
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = Mathf.RoundToInt(seconds / FrameTime); i < n; i++) Frame();
		}

		public static void Quit()
		{
			Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void Reset(string prefsPath)
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Destroy(go);
			objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); levels.Clear(); later.Clear();
			held = null; pendingLevel = -1; fixedTime = 0;
			Physics.Reset();
			Time.Reset();
			Input.Reset();
			QualitySettings.SetQualityLevel(QualitySettings.defaultLevel);
			Application.loadedLevel = 0;
			PlayerPrefs.Open(prefsPath);
		}
	}
}
