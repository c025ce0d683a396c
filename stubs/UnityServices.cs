// Stand-in for Unity's services and built-in components (UnityEngine): time, input, PlayerPrefs,
// the application and screen, rendering, sound, animation and physics components, WWW. Plain, not
// Unity's code: what a player would notice is reported; nothing is drawn and nothing leaves the machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape, Menu }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input {
		static Touch touch;
		static KeyCode keyUp;

		public static Touch GetTouch(int index) { return touch; }

		// No finger is down once a lifted one is gone (phase Canceled).
		public static int touchCount { get { return touch.phase == TouchPhase.Canceled ? 0 : 1; } }

		public static bool GetKeyUp(KeyCode key) { return key == keyUp; }

		// The host: the finger at pixel (x, y) from the bottom left, and a key let go.
		public static void Finger(TouchPhase phase, Vector2 at) {
			touch.deltaPosition = phase == TouchPhase.Moved ? at - touch.position : new Vector2(0, 0);
			touch.position = at;
			touch.phase = phase;
		}

		public static void KeyUp(KeyCode key) { keyUp = key; }

		// After a frame a finger that is down stays where it is, and a lifted one is gone.
		internal static void EndFrame() {
			keyUp = KeyCode.None;
			Finger(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled ? TouchPhase.Canceled : TouchPhase.Stationary, touch.position);
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		// The host's file for the values (null keeps them in memory): read here, written on each change.
		public static void Open(string path) {
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t', 3))) {
				values[line[0]] = line[1] == "Int32" ? int.Parse(line[2]) : line[1] == "Single" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)line[2];
			}
		}

		static T Get<T>(string key, T defaultValue) {
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		static void Set(string key, object value) {
			values[key] = value;
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value.GetType().Name + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public enum RuntimePlatform { Android }

	public static class Application {
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// The level is loaded at the end of the frame.
		public static void LoadLevel(string name) { Engine.LoadLater(name); }

		public static void OpenURL(string url) { Engine.Report("open " + url); }

		public static void Quit() {
			Engine.Report("quit");
			Engine.quit = true;
		}
	}

	public static class Screen {
		public static int width;
		public static int height;
		public static float dpi;
		public static int sleepTimeout;
	}

	public static class QualitySettings {
		public static void SetQualityLevel(int index) { }
	}

	public static class Resources {
		// A blank placeholder prefab of that name, outside the scene.
		public static Object Load(string path) { return new GameObject(path, false); }
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	public class Camera : Behaviour {
		public static Camera mainCamera {
			get {
				GameObject main = GameObject.Find("Main Camera");
				return main == null ? null : main.camera;
			}
		}
	}

	public class Renderer : Component {
		bool on = true;
		Material shown;

		public bool enabled {
			get { return on; }
			set {
				if (value != on) Engine.Report("renderer " + name + (value ? " on" : " off"));
				on = value;
			}
		}

		public Material material {
			get { return shown ?? (shown = new Material { name = name }); }
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Component {
		public float time;
	}

	public class Material : Object {
		Texture mainTexture;

		public void SetTexture(string property, Texture texture) {
			if (texture != mainTexture) Engine.Report("texture " + name + ": " + texture);
			mainTexture = texture;
		}

		public void SetTextureScale(string property, Vector2 scale) { }
		public void SetTextureOffset(string property, Vector2 offset) { }
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			if (AudioListener.volume > 0) Engine.Report("sound " + clip);
		}
	}

	public static class AudioListener {
		static float level = 1;

		public static float volume {
			get { return level; }
			set {
				if (value != level) Engine.Report("volume " + value);
				level = value;
			}
		}
	}

	public class Animation : Behaviour {
		string playing;

		public void Play(string clip = "") {
			playing = clip;
			Engine.Report("animation " + name + (clip == "" ? "" : " " + clip));
		}

		public void Stop() { playing = null; }

		public bool IsPlaying(string clip) { return playing == clip; }
	}

	public enum RigidbodyConstraints { None, FreezeRotation }

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public class Rigidbody : Component {
		bool kinematic;
		internal Vector3 force;
		public float mass = 1;
		public Vector3 velocity;
		public RigidbodyConstraints constraints;

		public Vector3 position { get { return transform.position; } }

		// A kinematic body stands still.
		public bool isKinematic {
			get { return kinematic; }
			set {
				kinematic = value;
				if (value) velocity = force = Vector3.zero;
			}
		}

		// The force in the body's facing, applied over the next fixed step.
		public void AddRelativeForce(Vector3 relativeForce) { force = force + transform.rotation * relativeForce; }
	}

	public class Collider : Component { }

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public ContactPoint[] contacts;
	}

	public class WWWForm {
		internal List<string> fields = new List<string>();

		public void AddField(string fieldName, string value) { fields.Add(fieldName + "=" + value); }
		public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
	}

	// The request is reported with its fields and answered at once; nothing is sent.
	public class WWW {
		public WWW(string url, WWWForm form) { Engine.Report("request " + url + " " + string.Join("&", form.fields)); }
	}
}
