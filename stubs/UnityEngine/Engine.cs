// Stand-in for the Unity engine's object model and player loop (not Unity itself): game objects,
// components, scenes, messages by name, coroutines and frames, as plain as the scripts in src/ allow.
// Engine is the host's handle: the example registers its scene builders with it and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Destroying a component throws InvalidCastException in this stub, unlike Unity, which
		/// removes just that component.
		/// </summary>
		public static void Destroy(Object obj) { Engine.doomed.Add((GameObject)obj); }

		public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).kept = true; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			int first = Engine.objects.Count;
			GameObject go = Engine.Clone((GameObject)original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			Engine.Awake(Engine.objects.Skip(first));
			return go;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal bool kept, destroyed;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// The new component gets no Awake here, unlike Unity, which calls Awake at once on an
		/// active object; in this stub only loads and Instantiate run Awake.
		/// </summary>
		public T AddComponent<T>() where T : Component {
			Engine.constructing = true;
			T c;
			try { c = (T)Activator.CreateInstance(typeof(T)); } finally { Engine.constructing = false; }
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Only sets the flag: no OnEnable or OnDisable is called, and a first activation runs no
		/// Awake, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		/// <summary>Calls the method of that name, public or not, on each component that has it.</summary>
		public void SendMessage(string methodName, object value = null) {
			bool found = false;
			foreach (Component c in components.ToArray()) found |= Engine.Call(c, methodName, value);
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public bool enabled = true;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public bool active { get { return gameObject.activeSelf; } set { gameObject.SetActive(value); } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component {
		/// <summary>Runs the routine at once up to its first yield, then from the frames.</summary>
		public void StartCoroutine(IEnumerator routine) { Engine.Step(new Engine.Routine { owner = this, it = routine }); }
		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Position is the parent's position plus the local one; parents' rotation and scale are left out.</summary>
	public class Transform : Component {
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
		public Vector3 position {
			get { return (parent == null ? Vector3.zero : parent.position) + localPosition; }
			set { localPosition = value - (parent == null ? Vector3.zero : parent.position); }
		}
		internal override Component Copy() {
			Transform t = (Transform)base.Copy();
			t.parentTransform = null;
			t.children = new List<Transform>();
			return t;
		}
	}

	public static class Engine {
		/// <summary>The loaded scene's objects and those kept by DontDestroyOnLoad; prefabs are not here.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static (string name, Action build)[] scenes;
		public static float step = 0.02f;
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static int pendingLevel = -1;
		/// <summary>True while a component's constructor and field initializers run, where Unity refuses engine calls.</summary>
		internal static bool constructing;
		internal static Action nextFrame;
		static readonly List<Routine> routines = new List<Routine>();
		static int frames;

		internal class Routine { public MonoBehaviour owner; public IEnumerator it; public float at; }

		/// <summary>Clears everything the last run left and loads scene 0 as the player starts.</summary>
		public static void Boot((string name, Action build)[] sceneList) {
			foreach (GameObject go in objects.ToArray()) Kill(go);
			routines.Clear();
			doomed.Clear();
			PlayerPrefs.values.Clear();
			Input.held.Clear();
			Input.down.Clear();
			nextFrame = null;
			frames = 0;
			Time.time = 0;
			Time.deltaTime = step;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Application.loadedLevel = -1;
			pendingLevel = -1;
			scenes = sceneList;
			Load(0);
		}

		/// <summary>Takes an object and its children out of the scene, to be cloned later.</summary>
		public static GameObject Prefab(GameObject go) {
			objects.Remove(go);
			foreach (Transform t in go.transform.children) Prefab(t.gameObject);
			return go;
		}

		public static void Frame() {
			Time.deltaTime = step;
			Time.time = ++frames * step;
			Action due = nextFrame;
			nextFrame = null;
			if (due != null) due();
			StartPending();
			// Bodies move by gravity and drag once per frame, before Update; unlike Unity's
			// physics nothing collides or fires triggers here, so the host's commands send those
			// messages instead.
			foreach (GameObject go in objects.Where(o => o.activeInHierarchy).ToArray()) {
				Rigidbody body = go.rigidbody;
				if (body == null || body.isKinematic) continue;
				body.velocity = (body.velocity + Physics.gravity * step) * Mathf.Clamp(1 - body.drag * step, 0, 1);
				go.transform.localPosition = go.transform.localPosition + body.velocity * step;
			}
			foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "Update");
			foreach (Routine r in routines.ToArray()) {
				if (Time.time < r.at - 1e-4f) continue;
				routines.Remove(r);
				Step(r);
			}
			Input.down.Clear();
			Flush();
			if (pendingLevel < 0) return;
			int level = pendingLevel;
			pendingLevel = -1;
			Load(level);
			Flush();
		}

		/// <summary>Main and Start of each behaviour not yet started, as at the top of a frame.</summary>
		public static void StartPending() {
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started) continue;
				b.started = true;
				Call(b, "Main");
				Call(b, "Start");
			}
		}

		static MonoBehaviour[] Behaviours() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToArray();
		}

		static void Load(int level) {
			bool later = Application.loadedLevel >= 0;
			foreach (GameObject go in objects.ToArray()) {
				GameObject root = go;
				while (root.transform.parent != null) root = root.transform.parent.gameObject;
				if (!root.kept) Kill(go);
			}
			Application.loadedLevel = level;
			Application.loadedLevelName = scenes[level].name;
			Console.WriteLine("[load] " + scenes[level].name);
			int first = objects.Count;
			scenes[level].build();
			Awake(objects.Skip(first));
			if (!later) return;
			foreach (GameObject go in objects.Where(o => o.activeInHierarchy).ToArray())
				foreach (Component c in go.components.ToArray()) Call(c, "OnLevelWasLoaded", level);
		}

		internal static void Awake(IEnumerable<GameObject> made) {
			foreach (GameObject go in made.ToArray())
				if (go.activeInHierarchy) foreach (Component c in go.components.ToArray()) Call(c, "Awake");
		}

		static void Flush() {
			foreach (GameObject go in doomed.ToArray()) Kill(go);
			doomed.Clear();
		}

		static void Kill(GameObject go) {
			if (go.destroyed) return;
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) Call(c, "OnDestroy");
			foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
		}

		internal static GameObject Clone(GameObject original) {
			GameObject go = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			go.components.Clear();
			foreach (Component c in original.components) {
				Component copy = c.Copy();
				copy.gameObject = go;
				copy.started = false;
				go.components.Add(copy);
			}
			go.transform = go.GetComponent<Transform>();
			foreach (Transform t in original.transform.children) Clone(t.gameObject).transform.parent = go.transform;
			return go;
		}

		internal static bool Call(Component c, string method, object value = null) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null) return false;
			try {
				object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException);
			}
			return true;
		}

		internal static void Step(Routine r) {
			// An inactive owner object does not halt the routine here, unlike Unity, which stops
			// coroutines when their object is deactivated.
			if (r.owner.gameObject.destroyed) return;
			try {
				if (!r.it.MoveNext()) return;
			} catch (Exception e) {
				Console.WriteLine(e);
				return;
			}
			WaitForSeconds wait = r.it.Current as WaitForSeconds;
			r.at = Time.time + (wait == null ? step : wait.seconds);
			routines.Add(r);
		}
	}
}
