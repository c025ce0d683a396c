// Stand-in for the Unity engine (UnityEngine), not Unity's code: objects, components, the messages
// Unity sends by name, frames and fixed steps, rigidbody motion and level loading, plain. The host
// (example/) drives it through Engine and builds each scene; what a player would notice goes out
// through Engine.Reported.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		static HashSet<Component> started = new HashSet<Component>();
		static string pendingLevel;
		static bool building;
		public static bool quit;
		public static Action<string> Reported;
		// The host builds the named scene; it is called with the old scene emptied.
		public static Action<string> Build;
		// After each physics step, for each body that moved, with where it was: the host's contacts.
		public static Action<Rigidbody, Vector3> Moved;

		public static void Reset() {
			Reported = null;
			objects.Clear(); components.Clear(); started.Clear();
			pendingLevel = null; quit = false;
			Time.time = 0; Time.timeScale = 1;
			AudioListener.volume = 1;
			Input.Finger(TouchPhase.Canceled, new Vector2(0, 0));
			Input.KeyUp(KeyCode.None);
			PlayerPrefs.Open(null);
		}

		public static void Report(string what) {
			if (!building && Reported != null) Reported(what);
		}

		internal static void LoadLater(string level) { pendingLevel = level; }

		public static void Load(string level) {
			foreach (GameObject g in objects.ToList()) Object.Destroy(g);
			Report("scene " + level);
			building = true;
			Build(level);
			building = false;
		}

		// One frame: Start for what is new, a fixed step with physics unless time stands, the host's
		// input (as NGUI's camera takes clicks in its own Update), Update.
		public static void Frame(Action input = null) {
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			Call("Start");
			if (Time.timeScale > 0) {
				Call("FixedUpdate");
				foreach (Rigidbody body in components.OfType<Rigidbody>().ToList()) {
					if (body.isKinematic || !body.gameObject.activeInHierarchy) continue;
					Vector3 from = body.position;
					body.velocity = body.velocity + (body.force * (1 / body.mass) + Physics.gravity) * Time.deltaTime;
					body.force = Vector3.zero;
					body.transform.position = from + body.velocity * Time.deltaTime;
					if (Moved != null) Moved(body, from);
				}
			}
			if (input != null) input();
			Call("Update");
			Input.EndFrame();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		static void Call(string message) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
				if (!b.enabled || !b.gameObject.inScene || !b.gameObject.activeInHierarchy) continue;
				if (message == "Start") {
					if (!started.Add(b)) continue;
				} else if (!started.Contains(b)) continue;
				Send(b, message, null);
			}
		}

		internal static void Send(Component c, string message, object arg) {
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == (arg == null ? 0 : 1));
			if (m != null) m.Invoke(c, arg == null ? null : new object[] { arg });
		}
	}

	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// This gives the bare name, where Unity adds the type in brackets.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) {
			Transform t = ((GameObject)original).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		// The placeholders that Resources.Load gives are blank, so a copy is a new object of that name.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// The copy is an empty object named after the original plus "(Clone)", with none of
			// its components or children, unlike Unity, which copies the whole object.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// This removes the object at once and takes only a GameObject, so a component fails the
		/// cast, while Unity destroys at the end of the frame and also removes single components.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject g = (GameObject)obj;
			if (!g.inScene) return;
			g.inScene = false;
			Engine.objects.Remove(g);
			foreach (Transform child in g.transform.children.ToList()) Destroy(child.gameObject);
			g.transform.parent = null;
			foreach (Component c in g.components) Engine.components.Remove(c);
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		public bool active = true;
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene) {
			this.name = name;
			this.inScene = inScene;
			transform = AddComponent<Transform>();
			if (inScene) Engine.objects.Add(this);
		}

		internal bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (inScene) Engine.components.Add(c);
			return c;
		}

		// Engine and stand-in components come into being when first asked for; the game's own
		// scripts are only where the scene added them.
		public T GetComponent<T>() where T : Component, new() {
			T found = components.OfType<T>().FirstOrDefault();
			if (found == null && typeof(T).Assembly == typeof(GameObject).Assembly) found = AddComponent<T>();
			return found;
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<MeshRenderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>
		/// Nothing happens here when no behaviour takes the message, where Unity logs an error by
		/// default.
		/// </summary>
		public void SendMessage(string message, object arg = null) {
			if (!activeInHierarchy) return;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
				if (b.enabled) Engine.Send(b, message, arg);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return gameObject.camera; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.animation; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component, new() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (value != on && this is Camera) Engine.Report("camera " + name + (value ? " on" : " off"));
				on = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		// Setting a parent keeps the local values.
		public Transform parent {
			get { return parentTransform; }
			// Unity instead keeps the world position when the parent changes.
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position {
			// This leaves out the parent's scale, unlike Unity.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 localEulerAngles { set { localRotation = Quaternion.Euler(value); } }
		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>
		/// This matches only direct children by exact name, while Unity also follows a
		/// slash-separated path.
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		public Transform FindChild(string name) { return Find(name); }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}
}
