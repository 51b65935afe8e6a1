// Stand-in for the part of Unity that runs a game: the scene, the frame loop, the lifecycle
// messages, SendMessage, coroutines, Instantiate and Destroy. Host is what the example (the
// program that plays Unity's part) calls to register scenes and prefabs and to run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Hosting
{
	public static class Host
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static string pendingScene;
		static bool building;

		internal static long frame;

		public static string CurrentScene { get; private set; }

		/// <summary>Where the host's notices go; standard output unless the host program says otherwise.</summary>
		public static System.IO.TextWriter Log = Console.Out;
		public static bool QuitRequested { get; internal set; }

		/// <summary>The live scene objects, prefabs left out.</summary>
		public static IEnumerable<GameObject> SceneObjects { get { return objects.ToArray(); } }

		public static void RegisterScene (string name, Action builder) { scenes[name] = builder; }

		/// <summary>Takes the object and its children out of the scene and serves it to Resources.Load.</summary>
		public static GameObject RegisterPrefab (string name, GameObject prefab)
		{
			resources[name] = MakePrefab(prefab);
			return prefab;
		}

		/// <summary>Takes the object and its children out of the scene: no Awake, Update or Find.</summary>
		public static GameObject MakePrefab (GameObject prefab)
		{
			foreach (GameObject go in prefab.Hierarchy()) {
				go.isPrefab = true;
				objects.Remove(go);
			}
			return prefab;
		}

		/// <summary>Forgets every object, scene, prefab and saved state: a fresh start.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear();
			scenes.Clear();
			resources.Clear();
			destroyQueue.Clear();
			Coroutines.Clear();
			Physics.Clear();
			pendingScene = null;
			CurrentScene = null;
			QuitRequested = false;
			frame = 0;
			Time.Reset();
			Input.touches.Clear();
			Input.acceleration = Vector3.zero;
			AudioListener.volume = 1;
		}

		public static void SetTouch (TouchPhase phase, Vector2 position, Vector2 deltaPosition)
		{
			Input.touches.Clear();
			Input.touches.Add(new Touch { phase = phase, position = position, deltaPosition = deltaPosition });
		}

		public static void ClearTouches () { Input.touches.Clear(); }

		public static void SetAcceleration (Vector3 acceleration) { Input.acceleration = acceleration; }

		public static string PrefsPath { set { PlayerPrefs.Open(value); } }

		/// <summary>Builds the named scene at once; false when no builder is registered for it.</summary>
		public static bool LoadScene (string name)
		{
			Action builder;
			if (!scenes.TryGetValue(name, out builder)) {
				Log.WriteLine("Scene " + name + " is not there yet.");
				return false;
			}
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			destroyQueue.Clear();
			Coroutines.Clear();
			Physics.Clear();
			CurrentScene = name;
			building = true;
			try {
				builder();
			} finally {
				building = false;
			}
			AwakeAll(objects.ToArray());
			return true;
		}

		internal static void RequestScene (string name) { pendingScene = name; }

		/// <summary>Runs one frame of the given real seconds: Start, Update, coroutines, animations, physics, destroys.</summary>
		public static void Step (float seconds)
		{
			frame++;
			Time.Advance(seconds);
			List<MonoBehaviour> behaviours = StartNew();
			foreach (MonoBehaviour b in behaviours) {
				if (Runs(b) && b.started) Messages.CallLifecycle(b, "Update");
			}
			Coroutines.Tick();
			foreach (GameObject go in objects.ToArray()) {
				Animation anim = go.activeSelf ? go.GetComponent<Animation>() : null;
				if (anim != null) anim.Advance(Time.deltaTime);
			}
			// What this frame created gets its Start before the triggers can reach it.
			StartNew();
			// Physics runs once per frame with the frame's deltaTime, after Update, coroutines and
			// animations; Unity steps physics on a fixed timestep before Update.
			Physics.Step(Time.deltaTime);
			TickDestroys(Time.deltaTime);
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		/// <summary>Calls Start on the behaviours that run and haven't started; returns all the scene's behaviours.</summary>
		static List<MonoBehaviour> StartNew ()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				if (Runs(b) && b.awoken && !b.started) {
					b.started = true;
					Messages.CallLifecycle(b, "Start");
				}
			}
			return behaviours;
		}

		static bool Runs (MonoBehaviour b)
		{
			// Only the object's own activeSelf is checked, so a behaviour on an active child of an
			// inactive parent still runs, which Unity's activeInHierarchy would prevent.
			return Object.Alive(b) && b.gameObject.activeSelf && !b.gameObject.isPrefab && b.enabled;
		}

		internal static void Register (GameObject go) { objects.Add(go); }

		/// <summary>
		/// Matches an exact name only; Unity's GameObject.Find also accepts a path with slashes.
		/// </summary>
		internal static GameObject Find (string name)
		{
			foreach (GameObject go in objects) {
				if (go.activeSelf && go.name == name) return go;
			}
			return null;
		}

		internal static void Added (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !building && !c.gameObject.isPrefab && c.gameObject.activeSelf) Wake(b);
		}

		static void Wake (MonoBehaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Messages.CallLifecycle(b, "Awake");
				if (b.enabled && Object.Alive(b) && b.gameObject.activeSelf) Messages.CallLifecycle(b, "OnEnable");
			}
		}

		internal static void AwakeAll (IEnumerable<GameObject> made)
		{
			if (building) return;
			foreach (GameObject go in made) {
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && Object.Alive(go) && go.activeSelf && !go.isPrefab) Wake(b);
				}
			}
		}

		internal static void SetActive (GameObject go, bool value)
		{
			if (go.activeSelf == value) return;
			go.activeSelf = value;
			// Deactivating sends no OnDisable, which Unity sends to each enabled behaviour.
			if (!value) {
				Coroutines.StopAll(go);
				return;
			}
			if (building || go.isPrefab || go.destroyed) return;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || !go.activeSelf) continue;
				if (!b.awoken) {
					Wake(b);
				} else if (b.enabled) {
					Messages.CallLifecycle(b, "OnEnable");
				}
			}
		}

		internal static void ScheduleDestroy (Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, delay));
		}

		static void TickDestroys (float dt)
		{
			List<KeyValuePair<Object, float>> due = new List<KeyValuePair<Object, float>>();
			for (int i = 0; i < destroyQueue.Count; i++) {
				float left = destroyQueue[i].Value - dt;
				if (left <= 0) {
					due.Add(destroyQueue[i]);
					destroyQueue.RemoveAt(i--);
				} else {
					destroyQueue[i] = new KeyValuePair<Object, float>(destroyQueue[i].Key, left);
				}
			}
			foreach (KeyValuePair<Object, float> entry in due) DestroyNow(entry.Key);
		}

		internal static void DestroyNow (Object obj)
		{
			if (!Object.Alive(obj)) return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour) Coroutines.StopOwner((MonoBehaviour)c);
				return;
			}
			// No OnDisable or OnDestroy is sent to the destroyed behaviours, unlike Unity.
			go.transform.SetParentKeepLocal(null);
			foreach (GameObject part in go.Hierarchy()) {
				part.destroyed = true;
				foreach (Component c in part.components) c.destroyed = true;
				objects.Remove(part);
				Coroutines.StopAll(part);
			}
		}
	}

	internal static class Messages
	{
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal static MethodInfo Find (Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (cache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name == name && m.GetParameters().Length <= 1) {
						found = m;
						break;
					}
				}
			}
			cache[key] = found;
			return found;
		}

		internal static void CallLifecycle (MonoBehaviour b, string name)
		{
			MethodInfo m = Find(b.GetType(), name);
			object result;
			if (m != null) Call(b, m, null, out result);
		}

		internal static void Send (GameObject go, string name, object value, SendMessageOptions options)
		{
			if (!Object.Alive(go) || !go.activeSelf) return;
			bool received = false;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || !Object.Alive(b)) continue;
				MethodInfo m = Find(b.GetType(), name);
				if (m == null) continue;
				received = true;
				object result;
				Call(b, m, value, out result);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) Coroutines.Start(b, routine, null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Console.Error.WriteLine("SendMessage " + name + " has no receiver!");
			}
		}

		internal static bool Invoke (MonoBehaviour b, string name, object value, out object result)
		{
			result = null;
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return false;
			Call(b, m, value, out result);
			return true;
		}

		/// <summary>Passes the value as reflection does: an int widens to a float, a float is refused by an int.</summary>
		static void Call (MonoBehaviour b, MethodInfo m, object value, out object result)
		{
			result = null;
			ParameterInfo[] parameters = m.GetParameters();
			try {
				result = m.Invoke(b, parameters.Length == 0 ? null : new object[] { value });
			} catch (ArgumentException) {
				Console.Error.WriteLine("SendMessage " + m.Name + ": a " + (value == null ? "null" : value.GetType().Name)
					+ " can't be passed as " + parameters[0].ParameterType.Name + "; the method was not called.");
			} catch (TargetInvocationException e) {
				Log(e.InnerException);
			}
		}

		internal static void Log (Exception e)
		{
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start (MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeSelf) {
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
			running.Add(c);
			Advance(c);
			return c;
		}

		static void Advance (Coroutine c)
		{
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Messages.Log(e);
				more = false;
			}
			if (!more) {
				c.done = true;
				return;
			}
			object current = c.routine.Current;
			c.resumeFrame = Host.frame + 1;
			c.resumeTime = 0;
			// Any yield other than WaitForSeconds, a yielded Coroutine included, waits just one
			// frame here; Unity waits for a yielded Coroutine to finish.
			if (current is WaitForSeconds) c.resumeTime = Time.exactTime + ((WaitForSeconds)current).seconds;
		}

		internal static void Tick ()
		{
			foreach (Coroutine c in running.ToArray()) {
				if (c.done) continue;
				if (!Object.Alive(c.owner) || !c.owner.gameObject.activeSelf) {
					c.done = true;
					continue;
				}
				if (Host.frame < c.resumeFrame || Time.exactTime + 1e-6 < c.resumeTime) continue;
				Advance(c);
			}
			running.RemoveAll(c => c.done);
		}

		internal static void Stop (MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in running) {
				if (c.owner == owner && c.methodName == name) c.done = true;
			}
		}

		internal static void StopOwner (MonoBehaviour owner)
		{
			foreach (Coroutine c in running) {
				if (ReferenceEquals(c.owner, owner)) c.done = true;
			}
		}

		internal static void StopAll (GameObject go)
		{
			foreach (Coroutine c in running) {
				if (ReferenceEquals(c.owner.gameObject, go)) c.done = true;
			}
		}

		internal static void Clear ()
		{
			foreach (Coroutine c in running) c.done = true;
			running.Clear();
		}
	}

	/// <summary>Instantiate: copies a hierarchy, its components and their fields.</summary>
	internal static class Cloner
	{
		internal static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			List<GameObject> made = new List<GameObject>();
			GameObject root = CloneTree(source, null, map, pairs, made);
			root.name = source.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (KeyValuePair<Component, Component> pair in pairs) CopyFields(pair.Key, pair.Value, map);
			foreach (KeyValuePair<Component, Component> pair in pairs) pair.Value.OnCloned();
			Host.AwakeAll(made);
			return map[original];
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<Object, Object> map,
			List<KeyValuePair<Component, Component>> pairs, List<GameObject> made)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			go.transform.SetParentKeepLocal(parent);
			made.Add(go);
			foreach (Component c in source.components) {
				if (c is Transform || !Object.Alive(c)) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map, pairs, made);
			return go;
		}

		/// <summary>The engine's own components keep all their state; scripts keep their public fields.</summary>
		static void CopyFields (Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Script fields are copied only when public, so a private [SerializeField]
					// field keeps its initial value, unlike Unity; and a public field Unity does
					// not serialize, such as a Dictionary, is copied here by reference.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || (!engine && !f.IsPublic)) continue;
					f.SetValue(copy, Map(f.GetValue(source), map));
				}
			}
		}

		/// <summary>References inside the copied hierarchy point at the copies; lists and arrays are new.</summary>
		static object Map (object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) {
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			Array array = value as Array;
			if (array != null) {
				Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) result.SetValue(Map(array.GetValue(i), map), i);
				return result;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType) {
				IList result = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) result.Add(Map(item, map));
				return result;
			}
			// Other class instances are shared by reference between the original and the copy,
			// whereas Unity deep-copies serializable classes.
			return value;
		}
	}
}
