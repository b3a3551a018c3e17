// Stand-in for the Unity engine (UnityEngine): objects, components, the transform hierarchy and
// the lifecycle (Awake, Start, FixedUpdate, triggers, Update, LateUpdate, OnGUI, OnDestroy, scene
// loads). It renders nothing and applies no forces; EngineHost is the side a host program drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }

	public enum SendMessageOptions { DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		static bool Gone(Object o) => (object)o == null || o.destroyed;

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Gone(o);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate((GameObject)original, position, rotation);
		public static void Destroy(Object obj) { if (!Gone(obj) && !Engine.toDestroy.Contains(obj)) Engine.toDestroy.Add(obj); }
		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.Cast<Object>().Prepend(g)).OfType<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		/// <summary>
		/// Any string can be set as a tag in this stub, whereas Unity throws when the tag is not
		/// one defined in its tag manager.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		internal bool activeSelf = true;
		internal bool kept;
		internal bool asset;
		internal readonly List<Component> components = new List<Component>();
		readonly Transform ownTransform;

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			Attach(ownTransform);
			Engine.all.Add(this);
		}

		public Transform transform => ownTransform;
		public GameObject gameObject => this;

		internal bool activeInHierarchy => activeSelf && (ownTransform.parentTransform == null || ownTransform.parentTransform.gameObject.activeInHierarchy);
		internal bool IsAsset => ownTransform.parentTransform == null ? asset : ownTransform.parentTransform.gameObject.IsAsset;

		public bool active { get => activeInHierarchy; set => activeSelf = value; }
		public void SetActive(bool value) => activeSelf = value;

		public void SetActiveRecursively(bool value)
		{
			activeSelf = value;
			foreach (Transform child in ownTransform.children) child.gameObject.SetActiveRecursively(value);
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			// Here Awake is queued or run even when the object is inactive, whereas Unity holds
			// Awake back until the object first becomes active.
			if (c is MonoBehaviour b) Engine.Woken(b);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		internal IEnumerable<GameObject> Hierarchy() => ownTransform.children.SelectMany(t => t.gameObject.Hierarchy()).Prepend(this);

		/// <summary>Itself and all descendants, active or not.</summary>
		public Component[] GetComponentsInChildren(Type type) => Hierarchy().SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		/// <summary>
		/// Inactive descendants are included here, as in the non-generic form, whereas Unity leaves
		/// them out unless includeInactive is passed as true.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(b, methodName, value);
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();

		/// <summary>
		/// Only an exact name matches in this stub, whereas Unity also takes a path with '/' and
		/// walks the hierarchy by it.
		/// </summary>
		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public Renderer renderer => owner.renderer;
		public Rigidbody rigidbody => owner.rigidbody;
		public AudioSource audio => owner.audio;
		public HingeJoint hingeJoint => owner.GetComponent<HingeJoint>();

		public Component GetComponent(Type type) => owner.GetComponent(type);
		public T GetComponent<T>() where T : Component => owner.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so changing it calls no OnEnable or OnDisable here, as Unity's
		/// enabled property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal int guiDepth;

		public static void print(object message) => Console.WriteLine(message);
	}

	public sealed class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set
			{
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 v = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				Vector3 s = parentTransform.lossyScale;
				localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 localEulerAngles
		{
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value);
		}

		/// <summary>
		/// Only a direct child with that exact name is found here, whereas Unity also accepts a
		/// path of names split by '/'.
		/// </summary>
		public Transform Find(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	/// <summary>The engine's state: every object made, the clock, input and what waits for the end of the frame.</summary>
	internal static class Engine
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> errors = new List<string>();
		internal static HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();
		internal static int building;
		internal static string level = "";
		internal static string pendingLevel;
		internal static bool quit;
		internal static bool inFixedStep;
		internal static double realtime, gameTime, fixedDebt;
		internal static Touch[] touches = new Touch[0];
		internal static Vector2? click;
		internal static readonly List<Drawn> drawn = new List<Drawn>();
		internal static readonly Stack<Vector2> groups = new Stack<Vector2>();

		internal static IEnumerable<GameObject> Live() => all.Where(g => !g.destroyed && !g.IsAsset).ToList();

		static IEnumerable<MonoBehaviour> Behaviours() => Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.started && b.gameObject.activeInHierarchy;

		/// <summary>A behaviour made in the scene wakes at once, or after the scene builder returns.</summary>
		internal static void Woken(MonoBehaviour b)
		{
			if (b.gameObject.IsAsset) return;
			if (building > 0) toAwake.Add(b);
			else Awake(b);
		}

		static void Awake(MonoBehaviour b)
		{
			if (b.awoken || b.destroyed || b.gameObject.IsAsset) return;
			b.awoken = true;
			Call(b, "Awake", null);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls a script's method by name, with the value when it takes one; an exception is reported and play goes on, as in Unity.</summary>
		internal static void Call(MonoBehaviour b, string methodName, object value)
		{
			if (!methods.TryGetValue((b.GetType(), methodName), out MethodInfo m))
			{
				m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
				methods[(b.GetType(), methodName)] = m;
			}
			if (m == null) return;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				string text = b.GetType().Name + "." + methodName + ": " + e.InnerException;
				errors.Add(text);
				Console.Error.WriteLine(text);
			}
		}

		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
				{
					if (t == typeof(MonoBehaviour)) continue;
					// Every declared field is copied, private ones included, and only arrays of
					// engine objects become new arrays, so lists, hashtables and other arrays stay
					// shared with the original. Unity copies only serialized fields and gives each
					// clone its own serialized lists and arrays.
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
				}
				if (pair.Value is Renderer r) r.instanced = false;
			}
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (MonoBehaviour b in copy.Hierarchy().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) Woken(b);
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parentTransform = parent;
			parent?.children.Add(copy.transform);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>References into the copied hierarchy point at the copies; arrays of objects are copied.</summary>
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (value is System.Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				System.Array c = System.Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) c.SetValue(Remap(a.GetValue(i), map), i);
				return c;
			}
			return value;
		}

		static void Finish(Object target)
		{
			if (target.destroyed) return;
			if (target is GameObject g)
			{
				List<GameObject> parts = g.Hierarchy().ToList();
				foreach (MonoBehaviour b in parts.SelectMany(p => p.components.OfType<MonoBehaviour>()).Where(x => x.awoken).ToList()) Call(b, "OnDestroy", null);
				foreach (GameObject part in parts)
				{
					foreach (Component c in part.components) c.destroyed = true;
					part.destroyed = true;
				}
				g.transform.parentTransform?.children.Remove(g.transform);
				all.RemoveAll(x => x.destroyed);
				return;
			}
			Component component = (Component)target;
			if (component is MonoBehaviour behaviour && behaviour.awoken) Call(behaviour, "OnDestroy", null);
			component.destroyed = true;
			if (!(component is Transform)) component.gameObject.components.Remove(component);
		}

		internal static void Load(string name)
		{
			foreach (GameObject root in Live().Where(g => g.transform.parent == null && !g.kept).ToList()) Finish(root);
			level = name;
			building++;
			try { scenes[name](); }
			finally { building--; }
			List<MonoBehaviour> waking = toAwake.ToList();
			toAwake.Clear();
			foreach (MonoBehaviour b in waking) Awake(b);
		}

		static void StartAll()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && b.awoken && b.enabled))
				{
					b.started = true;
					again = true;
					Call(b, "Start", null);
				}
			}
		}

		static void CallAll(string methodName)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (Runs(b)) Call(b, methodName, null);
		}

		/// <summary>
		/// An enabled collider whose body detects collisions and whose centre has come inside an
		/// enabled trigger's box since the last step is reported to the trigger's scripts.
		/// </summary>
		static void Triggers()
		{
			List<Collider> colliders = Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider trigger in colliders.Where(c => c.isTrigger))
				foreach (Collider other in colliders.Where(c => !c.isTrigger))
				{
					Rigidbody body = other.attachedRigidbody;
					if (body == null || !body.detectCollisions || !trigger.Holds(other.WorldCenter)) continue;
					now.Add((trigger, other));
					if (inside.Contains((trigger, other))) continue;
					foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour>().ToList())
						if (Runs(b)) Call(b, "OnTriggerEnter", other);
				}
			inside = now;
		}

		internal static void Frame()
		{
			realtime += 1.0 / 60;
			double scaled = Time.timeScale / 60.0;
			gameTime += scaled;
			StartAll();
			fixedDebt += scaled;
			while (fixedDebt >= Time.fixedDeltaTime - 1e-7)
			{
				fixedDebt -= Time.fixedDeltaTime;
				inFixedStep = true;
				CallAll("FixedUpdate");
				Triggers();
				inFixedStep = false;
			}
			StartAll();
			CallAll("Update");
			CallAll("LateUpdate");
			drawn.Clear();
			foreach (MonoBehaviour b in Behaviours().Where(Runs).OrderBy(b => b.guiDepth).ToList())
			{
				GUI.depth = 0;
				groups.Clear();
				Call(b, "OnGUI", null);
				b.guiDepth = GUI.depth;
			}
			while (toDestroy.Count > 0)
			{
				Object target = toDestroy[0];
				toDestroy.RemoveAt(0);
				Finish(target);
			}
			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				Load(name);
			}
		}
	}

	/// <summary>One thing drawn in the last frame: a texture, a button or a slider, with its screen rect.</summary>
	public sealed class Drawn
	{
		public string Kind;
		public string Name;
		public Rect Rect;

		public override string ToString() => Kind + " " + Name + " " + Rect;
	}

	/// <summary>
	/// The side of the engine that a host program drives: it registers scenes and assets, loads the
	/// first scene, runs frames with a click and touches, and reads what was drawn.
	/// </summary>
	public static class EngineHost
	{
		/// <summary>Forgets every object, scene and asset; the clock restarts, PlayerPrefs are empty and kept in memory only, and Random takes the seed.</summary>
		public static void Reset(int seed)
		{
			Engine.all.Clear();
			Engine.toDestroy.Clear();
			Engine.toAwake.Clear();
			Engine.scenes.Clear();
			Engine.errors.Clear();
			Engine.inside.Clear();
			Engine.level = "";
			Engine.pendingLevel = null;
			Engine.quit = false;
			Engine.realtime = Engine.gameTime = Engine.fixedDebt = 0;
			Engine.touches = new Touch[0];
			Engine.click = null;
			Engine.drawn.Clear();
			Time.timeScale = 1;
			AudioListener.pause = false;
			AudioListener.volume = 1;
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
			Resources.assets.Clear();
			PlayerPrefs.Use(null);
			Random.generator = new System.Random(seed);
		}

		/// <summary>Points PlayerPrefs at a file, read now and written by PlayerPrefs.Save.</summary>
		public static void UsePrefsFile(string path) => PlayerPrefs.Use(path);

		public static void AddScene(string name, Action build) => Engine.scenes[name] = build;

		/// <summary>Makes an object an asset, outside the scene: not found, not updated, only copied by Instantiate. With a path, Resources.Load finds it.</summary>
		public static T Asset<T>(T asset, string path = null) where T : Object
		{
			if (asset is GameObject g) g.asset = true;
			if (path != null) Resources.assets[path] = asset;
			return asset;
		}

		/// <summary>Loads a scene at once: objects not kept across loads go, the scene's builder runs, then its objects wake.</summary>
		public static void Load(string scene) => Engine.Load(scene);

		/// <summary>Runs one frame of 1/60 second: the click (screen point, top-left origin) goes to the GUI, the touches to Input.</summary>
		public static void Frame(Vector2? click, Touch[] touches)
		{
			Engine.click = click;
			Engine.touches = touches;
			Engine.Frame();
		}

		public static IReadOnlyList<Drawn> Drawn => Engine.drawn;

		/// <summary>What scripts threw, as Unity's console would show it.</summary>
		public static IReadOnlyList<string> Errors => Engine.errors;

		public static bool QuitRequested => Engine.quit;
	}
}
