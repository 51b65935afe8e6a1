// Stand-in for Unity's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): lifetime, activation, components, messages and coroutines, as Unity 3 runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string mName;

		public virtual string name { get { return mName; } set { mName = value; } }

		internal static bool Alive (Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator == (Object a, Object b)
		{
			bool aAlive = Alive(a), bAlive = Alive(b);
			if (!aAlive || !bAlive) return !aAlive && !bAlive;
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return Alive(o); }

		public static void Destroy (Object obj) { Destroy(obj, 0f); }
		public static void Destroy (Object obj, float t) { if (Alive(obj)) Host.ScheduleDestroy(obj, t); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, position, rotation);
		}
		/// <summary>
		/// Gives the bare name, while Unity's Object.ToString adds the type in parentheses after
		/// it.
		/// </summary>
		public override string ToString () { return name; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool isPrefab;
		readonly Transform mTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject (string name)
		{
			this.name = name;
			mTransform = new Transform();
			Attach(mTransform);
			Host.Register(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }

		/// <summary>Unity 3: this object only; the children keep their own flag.</summary>
		public bool active { get { return activeSelf; } set { Host.SetActive(this, value); } }

		public void SetActiveRecursively (bool state)
		{
			foreach (GameObject go in Hierarchy()) go.active = state;
		}

		public bool CompareTag (string t) { return tag == t; }

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Host.Added(c);
			return c;
		}

		internal void Attach (Component c)
		{
			c.mGameObject = this;
			components.Add(c);
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components) {
				if (c is T && Alive(c)) return (T)c;
			}
			return null;
		}

		public T[] GetComponents<T> () where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T && Alive(c)) found.Add((T)c);
			}
			return found.ToArray();
		}

		/// <summary>The components of this object and its active children.</summary>
		public T[] GetComponentsInChildren<T> () where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Hierarchy()) {
				if (go.activeSelf) found.AddRange(go.GetComponents<T>());
			}
			return found.ToArray();
		}

		internal IEnumerable<GameObject> Hierarchy ()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray()) {
				foreach (GameObject go in child.gameObject.Hierarchy()) yield return go;
			}
		}

		public static GameObject Find (string name) { return Host.Find(name); }

		public void SendMessage (string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			Messages.Send(this, methodName, value, options);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

		public bool CompareTag (string t) { return mGameObject.CompareTag(t); }
		public T GetComponent<T> () where T : Component { return mGameObject.GetComponent<T>(); }
		public void SendMessage (string methodName) { mGameObject.SendMessage(methodName); }
		public void SendMessage (string methodName, object value) { mGameObject.SendMessage(methodName, value); }

		public Animation animation { get { return mGameObject.animation; } }
		public AudioSource audio { get { return mGameObject.audio; } }
		public Renderer renderer { get { return mGameObject.renderer; } }
		public Collider collider { get { return mGameObject.collider; } }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }

		/// <summary>Called on the copy after Instantiate has copied the fields.</summary>
		internal virtual void OnCloned () { }
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized] Transform mParent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + mParent.rotation * Vector3.Scale(mParent.lossyScale, localPosition); }
			set { localPosition = mParent == null ? value : Divide(Quaternion.Inverse(mParent.rotation) * (value - mParent.position), mParent.lossyScale); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>Setting it keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentKeepLocal(value);
				position = p;
				rotation = r;
				localScale = mParent == null ? s : Divide(s, mParent.lossyScale);
			}
		}

		internal void SetParentKeepLocal (Transform value)
		{
			if (mParent != null) mParent.children.Remove(this);
			mParent = value;
			if (value != null) value.children.Add(this);
		}

		static Vector3 Divide (Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		public IEnumerator GetEnumerator () { return children.ToArray().GetEnumerator(); }

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.magnitude > 1e-6f) rotation = Quaternion.LookRotation(dir);
		}

		public void Rotate (Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles); }

		/// <summary>The old form: about an axis through its own position, angle in degrees.</summary>
		public void RotateAround (Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle, axis) * rotation; }

		public void Translate (Vector3 translation) { position = position + rotation * translation; }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here, so setting it runs no code. In Unity, enabled is a property,
		/// and changing it calls OnEnable or OnDisable on a MonoBehaviour.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string methodName;
		internal bool done;
		internal long resumeFrame;
		internal double resumeTime;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine (string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine (string methodName, object value)
		{
			object result;
			if (!Messages.Invoke(this, methodName, value, out result)) {
				Console.Error.WriteLine("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = result as IEnumerator;
			return routine == null ? null : Coroutines.Start(this, routine, methodName);
		}
		public void StopCoroutine (string methodName) { Coroutines.Stop(this, methodName); }
		public void StopAllCoroutines () { Coroutines.StopOwner(this); }
	}
}
