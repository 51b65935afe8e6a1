// Stand-in for Unity's engine services: Time, Input, Screen, Application, PlayerPrefs, Resources,
// Camera, physics (box colliders, raycasts, triggers, rigidbodies), animation clips with events,
// and the state-only parts (renderers, materials, audio, particles). Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public static class Time
	{
		internal static double exactTime;
		static double realtime;

		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get { return (float)realtime; } }

		internal static void Advance (float seconds)
		{
			deltaTime = seconds * timeScale;
			exactTime += deltaTime;
			realtime += seconds;
		}

		internal static void Reset ()
		{
			exactTime = realtime = 0;
			deltaTime = 0;
			timeScale = 1;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		internal static readonly List<Touch> touches = new List<Touch>();

		public static Vector3 acceleration { get; internal set; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches[index]; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 by 640 in this stub, unlike Unity, where width and height report the real
		/// screen or window size.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public class AsyncOperation
	{
	}

	public static class Application
	{
		public static void LoadLevel (string name) { Host.RequestScene(name); }

		/// <summary>
		/// The scene is only requested here, and the returned AsyncOperation has none of Unity's
		/// members such as isDone or progress.
		/// </summary>
		public static AsyncOperation LoadLevelAsync (string name)
		{
			Host.RequestScene(name);
			return new AsyncOperation();
		}

		/// <summary>
		/// Only raises a flag for the host program to read; unlike Unity's player, nothing shuts
		/// down.
		/// </summary>
		public static void Quit () { Host.QuitRequested = true; }
	}

	/// <summary>Saved values, written through to the file the host names, as the phone keeps them.</summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, string> values = new SortedDictionary<string, string>(StringComparer.Ordinal);
		static string path;

		internal static void Open (string file)
		{
			path = file;
			values.Clear();
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file)) {
				int eq = line.IndexOf('=');
				if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
		}

		/// <summary>Every saved key and value, as written to the file.</summary>
		public static IEnumerable<KeyValuePair<string, string>> All { get { return values; } }

		public static int GetInt (string key) { return GetInt(key, 0); }
		public static int GetInt (string key, int defaultValue)
		{
			string v;
			return values.TryGetValue(key, out v) && v.StartsWith("i:") ? int.Parse(v.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
		}
		public static float GetFloat (string key, float defaultValue)
		{
			string v;
			return values.TryGetValue(key, out v) && v.StartsWith("f:") ? float.Parse(v.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
		}
		public static void SetInt (string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat (string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }

		static void Set (string key, string value)
		{
			values[key] = value;
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> entry in values) lines.Add(entry.Key + "=" + entry.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Looks only among the prefabs the host registered, not in Resources folders as Unity
		/// does; an unknown path gives null in both.
		/// </summary>
		public static Object Load (string path)
		{
			Object prefab;
			return Host.resources.TryGetValue(path, out prefab) ? prefab : null;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The argument is ignored: unlike Unity, no required component is added to the object.
		/// </summary>
		public RequireComponent (Type requiredComponent) { }
	}

	public class Texture : Object
	{
	}

	public class TextAsset : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public void SetTexture (string propertyName, Texture texture) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class TrailRenderer : Renderer
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying;
		/// <summary>The last clip started by PlayOneShot, for a reader of the state.</summary>
		public AudioClip lastOneShot;

		/// <summary>
		/// Unlike Unity's read-only isPlaying, which turns false when the clip ends, this flag
		/// stays true until Stop is called; nothing is heard, and PlayOneShot ignores volumeScale.
		/// </summary>
		public void Play () { isPlaying = clip != null; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip oneShot, float volumeScale) { lastOneShot = oneShot; }
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public Color startColor = Color.white;

		public void Play () { }
		public void Stop () { }
		public void Clear () { }
		public void Clear (bool withChildren) { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.SceneObjects) {
					Camera cam = go.activeSelf && go.CompareTag("MainCamera") ? go.GetComponent<Camera>() : null;
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay (Vector3 position)
		{
			float sx = position.x / Screen.width * 2 - 1, sy = position.y / Screen.height * 2 - 1;
			Vector3 local = new Vector3(sx * TanHalf * Aspect, sy * TanHalf, 1);
			// The ray starts at the camera's position, whereas Unity's starts on the near clipping
			// plane.
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float sx = local.x / (local.z * TanHalf * Aspect), sy = local.y / (local.z * TanHalf);
			return new Vector3((sx + 1) / 2 * Screen.width, (sy + 1) / 2 * Screen.height, local.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>An axis-aligned box: center and size in world units from the object's position.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The box ignores the object's rotation and scale, which in Unity turn and size a
		/// BoxCollider.
		/// </summary>
		internal void Bounds (out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.position + center;
			min = c - size / 2;
			max = c + size / 2;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		/// <summary>One physics step (0.02 s) of the force on a mass of 1, along the body's rotation.</summary>
		public void AddRelativeForce (Vector3 force) { velocity = velocity + transform.rotation * force * 0.02f; }
	}

	public static class Physics
	{
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<BoxCollider> Live (bool raycastable)
		{
			List<BoxCollider> result = new List<BoxCollider>();
			foreach (GameObject go in Host.SceneObjects) {
				if (!go.activeSelf || (raycastable && go.layer == 2)) continue;
				foreach (Component c in go.components) {
					BoxCollider col = c as BoxCollider;
					if (col != null && col.enabled && !col.destroyed) result.Add(col);
				}
			}
			return result;
		}

		/// <summary>The nearest enabled collider of an active object on the ray; layer 2 is skipped.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (BoxCollider col in Live(true)) {
				Vector3 min, max;
				float t;
				col.Bounds(out min, out max);
				if (Slab(ray, min, max, out t) && t < best) {
					best = t;
					hit.collider = col;
					hit.point = ray.origin + ray.direction * t;
				}
			}
			return hit.collider != null;
		}

		static bool Slab (Ray ray, Vector3 min, Vector3 max, out float t)
		{
			// Because near starts at 0, a ray that begins inside a box hits it at distance 0;
			// Unity's Physics.Raycast does not detect colliders its origin is inside.
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			t = 0;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-9f) {
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			t = near;
			return true;
		}

		internal static void Clear () { touching.Clear(); }

		/// <summary>Moves the rigidbodies, then sends OnTriggerEnter and OnTriggerExit to both sides.</summary>
		internal static void Step (float dt)
		{
			foreach (GameObject go in Host.SceneObjects) {
				Rigidbody body = go.activeSelf ? go.GetComponent<Rigidbody>() : null;
				// Bodies only drift by their velocity, with no gravity, mass or collision
				// response, unlike Unity's rigidbodies.
				if (body != null) go.transform.position = go.transform.position + body.velocity * dt;
			}
			List<BoxCollider> live = Live(false);
			int count = live.Count;
			Vector3[] min = new Vector3[count], max = new Vector3[count];
			for (int i = 0; i < count; i++) live[i].Bounds(out min[i], out max[i]);
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < count; i++) {
				for (int j = i + 1; j < count; j++) {
					// Any overlapping pair with a trigger gets the messages, though Unity sends
					// trigger messages only when one side has a rigidbody; OnTriggerStay is never
					// sent.
					if ((live[i].isTrigger || live[j].isTrigger) && Overlap(min[i], max[i], min[j], max[j])) {
						now.Add(new KeyValuePair<Collider, Collider>(live[i], live[j]));
					}
				}
			}
			HashSet<KeyValuePair<Collider, Collider>> before = touching;
			touching = now;
			foreach (KeyValuePair<Collider, Collider> pair in now) {
				if (!before.Contains(pair)) Notify(pair, "OnTriggerEnter");
			}
			foreach (KeyValuePair<Collider, Collider> pair in before) {
				if (!now.Contains(pair) && Usable(pair.Key) && Usable(pair.Value)) Notify(pair, "OnTriggerExit");
			}
		}

		static bool Usable (Collider c) { return !c.destroyed && c.enabled && c.gameObject.activeSelf; }

		static bool Overlap (Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
		}

		static void Notify (KeyValuePair<Collider, Collider> pair, string message)
		{
			if (Usable(pair.Key) && Usable(pair.Value)) pair.Key.gameObject.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
			if (Usable(pair.Key) && Usable(pair.Value)) pair.Value.gameObject.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
		}
	}

	public enum PlayMode { StopSameLayer, StopAll }

	public enum WrapMode { Once, Loop }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent (AnimationEvent evt) { events.Add(evt); }
	}

	public class AnimationState
	{
		public float speed = 1f;
		public float time;
		public string name;
		public AnimationClip clip;
		internal bool playing;
		internal float fadeLeft;
	}

	/// <summary>Plays clips by name; a playing clip advances by its speed and sends the events it passes.</summary>
	public class Animation : Behaviour
	{
		public List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public bool isPlaying { get { return states.Exists(s => s.playing); } }

		public void AddClip (AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { clip = clip, name = newName });
		}

		public bool Play (string name) { return Play(name, PlayMode.StopSameLayer); }

		public bool Play (string name, PlayMode mode) { return Begin(name, 0); }

		/// <summary>The other clips go on playing, and sending their events, for the 0.3 s of the fade.</summary>
		public void CrossFade (string name) { Begin(name, 0.3f); }

		/// <summary>A clip that is already playing goes on from where it is, as in Unity.</summary>
		bool Begin (string name, float fade)
		{
			AnimationState state = this[name];
			if (state == null) {
				Console.Error.WriteLine("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState other in states) {
				if (other == state || !other.playing) continue;
				if (fade <= 0) other.playing = false;
				else if (other.fadeLeft <= 0) other.fadeLeft = fade;
			}
			state.fadeLeft = 0;
			if (!state.playing) {
				state.time = 0;
				state.playing = true;
			}
			return true;
		}

		public void Stop () { foreach (AnimationState s in states) s.playing = false; }
		public void Stop (string name)
		{
			AnimationState s = this[name];
			if (s != null) s.playing = false;
		}

		public bool IsPlaying (string name)
		{
			AnimationState s = this[name];
			return s != null && s.playing;
		}

		internal override void OnCloned ()
		{
			List<AnimationState> copies = new List<AnimationState>();
			foreach (AnimationState s in states) copies.Add(new AnimationState { speed = s.speed, name = s.name, clip = s.clip });
			states = copies;
		}

		internal void Advance (float dt)
		{
			foreach (AnimationState s in states.ToArray()) {
				if (!s.playing) continue;
				if (s.fadeLeft > 0 && (s.fadeLeft -= dt) <= 0) {
					s.playing = false;
					continue;
				}
				float from = s.time, to = s.time + dt * s.speed, length = s.clip.length;
				bool loops = s.clip.wrapMode == WrapMode.Loop;
				if (!loops && to >= length) {
					Fire(s, from, length, true);
					if (s.playing && s.time == from) {
						s.playing = false;
						s.time = 0;
					}
					continue;
				}
				s.time = loops && to >= length ? to % length : to;
				if (loops && to >= length) {
					Fire(s, from, length, false);
					Fire(s, 0, s.time, false);
				} else {
					Fire(s, from, to, false);
				}
			}
		}

		void Fire (AnimationState s, float from, float to, bool includeEnd)
		{
			foreach (AnimationEvent e in s.clip.events.ToArray()) {
				if (!s.playing || destroyed || !gameObject.activeSelf) return;
				if (e.time >= from && (e.time < to || (includeEnd && e.time <= to))) gameObject.SendMessage(e.functionName);
			}
		}
	}
}
