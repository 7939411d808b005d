// Stand-in for Unity's engine services and built-in components (not Unity itself): time, input,
// levels, preferences, logging, resources, physics, camera, audio and particles, each as plain as
// the scripts in src/ allow. The host fills Input and reads what AudioSource played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float time, deltaTime;
	}

	public enum KeyCode { LeftArrow, RightArrow }

	public static class Input {
		/// <summary>Keys the host holds, and those pressed since the last frame.</summary>
		public static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		public static Vector3 mousePosition;

		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(key == KeyCode.LeftArrow ? "left" : "right"); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
	}

	/// <summary>A load takes effect at the end of the frame.</summary>
	public static class Application {
		public static int loadedLevel = -1;
		public static string loadedLevelName;

		public static void LoadLevel(string name) {
			int index = Array.FindIndex(Engine.scenes, s => s.name == name);
			if (index < 0) Debug.LogError("Level '" + name + "' is not in the build settings");
			else Engine.pendingLevel = index;
		}
		public static void LoadLevel(int index) {
			if (index < 0 || index >= Engine.scenes.Length) Debug.LogError("Level " + index + " is not in the build settings");
			else Engine.pendingLevel = index;
		}
	}

	/// <summary>Kept for the run only.</summary>
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0) { }
	}

	public static class Resources {
		/// <summary>A WAV from Resources/ beside the program, its length from the header; null where there is none.</summary>
		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
			if (!File.Exists(file)) return null;
			byte[] wav = File.ReadAllBytes(file);
			return new AudioClip(path, BitConverter.ToInt32(wav, 40) / (float)BitConverter.ToInt32(wav, 28));
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1, drag;
		public bool isKinematic;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			velocity = velocity + force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
		}
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public struct ContactPoint {
		public Vector3 point, normal;
	}

	public class Collision {
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public static class Physics {
		public static Vector3 gravity;

		/// <summary>Tests the ray against the enabled box colliders of the active objects.</summary>
		public static bool Raycast(Ray ray, float distance) {
			foreach (BoxCollider box in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider>())) {
				if (box == null || !box.enabled) continue;
				Vector3 centre = box.transform.position;
				// near starts at 0, so a ray whose origin lies inside a box reports a hit, unlike
				// Unity's Raycast, which does not detect colliders that contain its origin.
				float near = 0, far = distance;
				for (int i = 0; i < 3; i++) {
					float from = ray.origin[i], dir = ray.direction[i];
					float low = centre[i] - box.size[i] / 2, high = centre[i] + box.size[i] / 2;
					if (Math.Abs(dir) < 1e-6f) {
						if (from < low || from > high) far = -1;
						continue;
					}
					float a = (low - from) / dir, b = (high - from) / dir;
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near <= far) return true;
			}
			return false;
		}
	}

	/// <summary>An orthographic camera looking down +z.</summary>
	public class Camera : Component {
		public float orthographicSize = 5;
		public int pixelWidth = 640, pixelHeight = 960;

		public static Camera main {
			get {
				if (Engine.constructing) throw new InvalidOperationException("Camera.main cannot be called from a constructor or field initializer; call it in Awake or Start");
				return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		public Ray ScreenPointToRay(Vector3 p) {
			float high = orthographicSize, wide = high * pixelWidth / pixelHeight;
			Vector3 offset = new Vector3((p.x / pixelWidth * 2 - 1) * wide, (p.y / pixelHeight * 2 - 1) * high, 0);
			return new Ray(transform.position + offset, Vector3.forward);
		}
	}

	public class AudioClip : Object {
		public float length;

		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Prints each clip it plays and keeps it in played.</summary>
	public class AudioSource : Component {
		public List<AudioClip> played = new List<AudioClip>();

		/// <summary>
		/// The volume is ignored and nothing is heard; the clip is only recorded and printed, where
		/// Unity plays it at that volume.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volume = 1) {
			played.Add(clip);
			Console.WriteLine("[sound] " + (clip == null ? "(none)" : clip.name));
		}
		internal override Component Copy() {
			AudioSource copy = (AudioSource)base.Copy();
			copy.played = new List<AudioClip>();
			return copy;
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		/// <summary>
		/// Only sets the flag; no particles are emitted, unlike Unity.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
