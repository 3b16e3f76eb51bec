// Stand-in for the Unity engine's core: objects, components, transforms, the life cycle
// (Awake, Start, Update, FixedUpdate), Invoke and coroutines on scaled time, scenes, assets,
// PlayerPrefs, Time, Input and Debug. Unity itself is not here; this runs the game's scripts
// on .NET. The class Engine is for the host alone: it registers scenes, runs frames and prints
// the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	[AttributeUsage (AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public class HideInInspector : Attribute { }

	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator == (Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			return an || bn ? an == bn : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !(o is null) && !o.destroyed; }
		public override string ToString () { return name; }

		/// <summary>
		/// A Component passed here throws an invalid cast, because only a GameObject is copied.
		/// Unity clones the component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate (Object original) { return Engine.Clone ((GameObject)original); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone ((GameObject)original, position, rotation);
		}
		/// <summary>
		/// Only a destroyed GameObject is removed when its time comes, in Flush. A Component passed
		/// here stays on its object, whereas Unity removes it.
		/// </summary>
		public static void Destroy (Object obj, float t = 0) { Engine.destroys.Add (new KeyValuePair<float, Object> (Time.time + t, obj)); }
		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.kept = true;
		}
		public static T FindObjectOfType<T> () where T : Object
		{
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public bool activeSelf { get; internal set; } = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this, name = name };
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag (string t) { return tag == t; }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			c.name = name;
			components.Add (c);
			if (!Engine.loading && activeInHierarchy) Engine.Awake (c);
			return c;
		}
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponentsInChildren<T> ()
		{
			return Engine.Tree (this).Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}

		/// <summary>
		/// Switching an object on only wakes components that have not yet awoken. OnEnable and
		/// OnDisable are never sent, unlike in Unity.
		/// </summary>
		public void SetActive (bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!wasActive && activeInHierarchy && !Engine.loading)
				Engine.AwakeActive (Engine.Tree (this));
		}

		/// <summary>
		/// A message that no component handles is dropped silently. With its default option, Unity
		/// logs an error when there is no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (Component c in components.ToList ()) Engine.Call (c, methodName, value);
		}

		/// <summary>
		/// The name is matched whole, so a path with slashes finds nothing here, while Unity
		/// follows such a path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) { return Engine.Active ().FirstOrDefault (g => g.name == name); }
		/// <summary>
		/// Any tag is accepted, and an unknown one just gives null. Unity throws for a tag that is
		/// not defined in its tag list.
		/// </summary>
		public static GameObject FindWithTag (string tag) { return Engine.Active ().FirstOrDefault (g => g.tag == tag); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindWithTag (tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.Active ().Where (g => g.tag == tag).ToArray (); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public bool CompareTag (string t) { return gameObject.tag == t; }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }
		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null) return c;
			}
			return default (T);
		}
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage (methodName, value); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public class WaitForFixedUpdate : YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wakeAt;
		internal bool fixedStep;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1); }
		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.timers.Add (new Engine.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke (string methodName) { Engine.timers.RemoveAll (t => t.owner == this && t.method == methodName); }
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.Step (c);
			return c;
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return _parent; } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		// Host only: keeps the local position and rotation, as Unity's SetParent(parent, false).
		public void SetParent (Transform p)
		{
			if (_parent != null) _parent.children.Remove (this);
			_parent = p;
			if (p != null) p.children.Add (this);
		}
		internal IEnumerable<Transform> Children { get { return children.Where (c => !c.gameObject.destroyed); } }
		public int childCount { get { return Children.Count (); } }
		public Transform GetChild (int index) { return Children.ElementAt (index); }
		public Transform FindChild (string n) { return Children.FirstOrDefault (c => c.gameObject.name == n); }

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * (value - _parent.position); }
		}
		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public void LookAt (Transform target) { rotation = Quaternion.LookRotation (target.position - position); }
	}

	public static class Time
	{
		public static float deltaTime, time, unscaledDeltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
	}

	public static class Input
	{
		// Set by the host: the device's tilt, and the finger of a swipe as a mouse press.
		public static Vector3 acceleration { get; set; }
		public static Vector3 mousePosition { get; internal set; }
		internal static bool down, up;
		internal static int swipeFrame = -1;
		/// <summary>
		/// The button number is ignored, so every button reports the same host swipe. Unity tracks
		/// each button separately.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return down; }
		public static bool GetMouseButtonUp (int button) { return up; }
		// Host only: an upward swipe over the next two frames.
		public static void Swipe () { swipeFrame = 0; }
		internal static void NextFrame ()
		{
			down = swipeFrame == 0;
			up = swipeFrame == 1;
			mousePosition = new Vector3 (200, up ? 500 : 100, 0);
			swipeFrame = swipeFrame >= 0 && swipeFrame < 2 ? swipeFrame + 1 : -1;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// A null message throws here, where Unity logs it as "Null".
		/// </summary>
		public static void Log (object message) { Engine.Print (message.ToString ()); }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object> ();
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object v) ? (int)v : defaultValue; }
		public static void SetInt (string key, int value) { values[key] = value; }
		/// <summary>
		/// Nothing is written: values live in memory until Engine.Reset clears them, whereas Unity
		/// keeps them on disk between runs.
		/// </summary>
		public static void Save () { }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object> ();
		public static Object Load (string path) { return assets.TryGetValue (path, out Object o) ? o : null; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel (int index) { Engine.pendingLevel = index; }
	}

	public static class Engine
	{
		internal class Timer { internal MonoBehaviour owner; internal string method; internal float due, rate; }
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Timer> timers = new List<Timer> ();
		internal static List<Coroutine> routines = new List<Coroutine> ();
		internal static List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>> ();
		internal static bool loading;
		internal static int pendingLevel = -1;
		static Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		static float fixedTime;
		static int frame;
		public static List<string> Log = new List<string> ();

		public static void Print (string line) { Log.Add (line); Console.WriteLine (line); }

		/// <summary>Clears every object, scene, asset, pref and timer: a new run of the game.</summary>
		public static void Reset ()
		{
			objects.ToList ().ForEach (Kill);
			timers.Clear (); routines.Clear (); destroys.Clear (); scenes.Clear ();
			UnityAdsHelper.onFinished = UnityAdsHelper.onFailed = UnityAdsHelper.onSkipped = null;
			Store.Clear ();
			Resources.assets.Clear (); PlayerPrefs.values.Clear (); Log.Clear ();
			Time.time = fixedTime = 0; Time.timeScale = 1; pendingLevel = -1;
			Input.acceleration = Vector3.zero; Input.swipeFrame = -1;
			Physics.touching.Clear ();
		}

		public static void RegisterScene (int index, Action build) { scenes[index] = build; }

		/// <summary>Builds an asset for Resources.Load: an object that build makes is taken out of the
		/// scene and never wakes; its copies do.</summary>
		public static Object RegisterAsset (string path, Func<Object> build)
		{
			loading = true;
			Object asset = build ();
			loading = false;
			if (asset is GameObject go) foreach (GameObject g in Tree (go)) objects.Remove (g);
			return Resources.assets[path] = asset;
		}

		public static void LoadScene (int index)
		{
			pendingLevel = -1;
			foreach (GameObject g in objects.Where (g => !g.transform.root.gameObject.kept).ToList ()) Kill (g);
			Application.loadedLevel = index;
			loading = true;
			scenes[index] ();
			loading = false;
			AwakeActive (Active ());
		}

		/// <summary>Carries out a level load or destroys that are due.</summary>
		public static void Flush ()
		{
			foreach (var d in destroys.Where (d => d.Key <= Time.time).ToList ()) {
				destroys.Remove (d);
				if (d.Value is GameObject go) Tree (go).ToList ().ForEach (Kill);
			}
			if (pendingLevel >= 0) LoadScene (pendingLevel);
		}

		static void Kill (GameObject g) { g.destroyed = true; g.components.ForEach (c => c.destroyed = true); objects.Remove (g); }

		internal static IEnumerable<GameObject> Tree (GameObject root)
		{
			yield return root;
			foreach (Transform c in root.transform.Children.ToList ())
				foreach (GameObject g in Tree (c.gameObject)) yield return g;
		}
		internal static IEnumerable<GameObject> Active () { return objects.Where (g => g.activeInHierarchy).ToList (); }
		static IEnumerable<MonoBehaviour> Running ()
		{
			return Active ().SelectMany (g => g.components).OfType<MonoBehaviour> ().Where (b => b.enabled && !b.destroyed).ToList ();
		}

		/// <summary>Runs the frames of the given seconds of real time, one fixed step a frame.</summary>
		public static void Run (float seconds)
		{
			for (int n = (int)Math.Round (seconds / Time.fixedDeltaTime); n > 0; n--) Frame ();
		}

		static void Frame ()
		{
			frame++;
			Input.NextFrame ();
			float dt = Time.fixedDeltaTime;
			Time.unscaledDeltaTime = dt;
			fixedTime += dt * Time.timeScale;
			while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime - 1e-5f) {
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Running ()) { StartOnce (b); if (b.enabled) Call (b, "FixedUpdate"); }
				Physics.Step ();
				foreach (Coroutine c in routines.Where (c => c.fixedStep).ToList ()) Step (c);
			}
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			// This loop sends only Awake, Start, FixedUpdate and Update. LateUpdate, OnEnable,
			// OnDisable and OnDestroy are never sent, though Unity sends each of them.
			foreach (MonoBehaviour b in Running ()) { StartOnce (b); if (b.enabled && !b.destroyed) Call (b, "Update"); }
			foreach (Timer t in timers.Where (t => t.due <= Time.time + 1e-5f).ToList ()) {
				if (t.rate < 0 || t.owner.destroyed) timers.Remove (t); else t.due += t.rate;
				if (!t.owner.destroyed) Call (t.owner, t.method);
			}
			foreach (Coroutine c in routines.Where (c => !c.fixedStep && c.wakeAt <= Time.time + 1e-5f).ToList ()) Step (c);
			foreach (UI.Graphic g in Active ().SelectMany (o => o.components).OfType<UI.Graphic> ()) g.Tick (Time.unscaledDeltaTime);
			Flush ();
		}

		static void StartOnce (MonoBehaviour b)
		{
			if (b.started || !b.enabled) return;
			b.started = true;
			Call (b, "Start");
		}

		// Wakes the objects still active when their turn comes: an Awake may hide others or add components.
		internal static void AwakeActive (IEnumerable<GameObject> gameObjects)
		{
			foreach (GameObject g in gameObjects.ToList ())
				if (g.activeInHierarchy) g.components.ToList ().ForEach (Awake);
		}

		internal static void Awake (Component c)
		{
			if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; Call (b, "Awake"); }
		}

		internal static void Step (Coroutine c)
		{
			routines.Remove (c);
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext ()) return;
			object y = c.routine.Current;
			c.fixedStep = y is WaitForFixedUpdate;
			// Any yield other than WaitForSeconds, including null or another Coroutine, resumes
			// after 0.001 s of scaled time. With timeScale 0 such a routine stalls, and it never
			// waits for a nested coroutine to end. Unity resumes a null yield on the next frame
			// and waits for a yielded Coroutine to finish.
			c.wakeAt = Time.time + (y is WaitForSeconds w ? w.seconds : 0.001f);
			routines.Add (c);
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		/// <summary>Calls a method by name as Unity's messages do: any access, no argument or one.</summary>
		internal static void Call (Component c, string name, object arg = null)
		{
			Type type = c.GetType ();
			string key = type.FullName + "." + name + (arg == null ? "" : ":" + arg.GetType ().Name);
			if (!methods.TryGetValue (key, out MethodInfo m)) {
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name && (x.GetParameters ().Length == 0 ||
							(x.GetParameters ().Length == 1 && arg != null && x.GetParameters ()[0].ParameterType.IsInstanceOfType (arg))));
				methods[key] = m;
			}
			if (m == null) return;
			try {
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				// As in Unity, a script's exception is logged and the frame goes on.
				Print ("[error] " + string.Join ("\n", e.InnerException.ToString ().Split ('\n').Take (4)));
			}
		}

		internal static GameObject Clone (GameObject original, Vector3? position = null, Quaternion? rotation = null)
		{
			var map = new Dictionary<Object, Object> ();
			List<GameObject> tree = Tree (original).ToList ();
			foreach (GameObject g in tree) {
				GameObject copy = new GameObject (g == original ? g.name + "(Clone)" : g.name) { tag = g.tag, activeSelf = g.activeSelf };
				map[g] = copy;
				map[g.transform] = copy.transform;
				foreach (Component c in g.components.Skip (1)) {
					Component cc = (Component)Activator.CreateInstance (c.GetType (), true);
					cc.gameObject = copy; cc.name = copy.name;
					copy.components.Add (cc);
					map[c] = cc;
				}
			}
			foreach (Component c in map.Keys.OfType<Component> ().ToList ()) CopyFields (c, map);
			foreach (GameObject g in tree.Skip (1)) ((GameObject)map[g]).transform.SetParent ((Transform)map[g.transform.parent]);
			GameObject root = (GameObject)map[original];
			if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
			AwakeActive (Tree (root));
			return root;
		}

		// Copies the serialized fields (public or [SerializeField]), pointing references into the
		// copied hierarchy at the copies, as Unity's Instantiate does.
		static void CopyFields (Component from, Dictionary<Object, Object> map)
		{
			Component to = (Component)map[from];
			for (Type t = from.GetType (); t != typeof (Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField> () == null) continue;
					object v = f.GetValue (from);
					// A reference field that is neither an Object nor an array, such as a
					// serializable List, ends up shared by the original and the copy. Unity
					// serializes it into a separate copy.
					if (v is Object o && map.TryGetValue (o, out Object m)) v = m;
					else if (v is Array a) {
						Array b = (Array)a.Clone ();
						for (int i = 0; i < b.Length; i++)
							if (b.GetValue (i) is Object e && map.TryGetValue (e, out Object me)) b.SetValue (me, i);
						v = b;
					}
					f.SetValue (to, v);
				}
		}

		/// <summary>The screen as text: each active object under root (or every root), indented.</summary>
		public static string Screen (GameObject root = null)
		{
			var sb = new StringBuilder ();
			foreach (GameObject g in root != null ? new[] { root } : Active ().Where (g => g.transform.parent == null))
				Describe (g, 0, sb);
			return sb.ToString ();
		}

		static void Describe (GameObject g, int depth, StringBuilder sb)
		{
			if (!g.activeInHierarchy) return;
			sb.Append (new string (' ', depth * 2)).Append (g.name);
			var ui = g.components.Select (c => c is UI.Graphic || c is UI.Scrollbar || c is UI.Button || c is CanvasGroup ? c.ToString () : null)
				.Where (s => s != null).ToList ();
			if (ui.Count > 0) sb.Append (' ').Append (string.Join (" ", ui));
			else if (g.transform.position.magnitude + g.transform.eulerAngles.magnitude > 0.001f)
				sb.Append (" pos=").Append (g.transform.position).Append (" rot=").Append (g.transform.eulerAngles);
			foreach (Animator a in g.components.OfType<Animator> ()) sb.Append (' ').Append (a.ToString ());
			sb.AppendLine ();
			foreach (Transform c in g.transform.Children.ToList ()) Describe (c.gameObject, depth + 1, sb);
		}
	}
}
