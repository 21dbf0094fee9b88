// Stand-in for the Unity engine: objects, components and the scene's hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static Object Instantiate (Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
		public static void Destroy (Object obj) { Engine.Destroy(obj, false); }
		public static void DestroyImmediate (Object obj) { Engine.Destroy(obj, true); }
		public static T[] FindObjectsOfType<T> () where T : Object { return Engine.Live<T>().ToArray(); }

		// As in Unity, a destroyed object compares equal to null.
		static bool Gone (Object o) { return o is null || o.destroyed; }
		public static bool operator == (Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode () { return base.GetHashCode(); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool inScene;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.Created(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			active = value;
			if (value) Engine.Awaken(this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.Awaken(this);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent (string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T[] GetComponents<T> () { return components.OfType<T>().ToArray(); }

		/// <summary>
		/// Only whole names are compared here, unlike Unity's GameObject.Find, which reads a name
		/// containing '/' as a path down the hierarchy.
		/// </summary>
		public static GameObject Find (string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// A tag that no object has gives null in this stub, unlike Unity, which throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.Live().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		/// <summary>
		/// Setting name on a component stores a value this getter never reads, unlike Unity, which
		/// renames the GameObject.
		/// </summary>
		public override string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
		public Component GetComponent (string type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T> () { return gameObject.GetComponents<T>(); }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time) { Engine.Schedule(this, methodName, time, -1); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Engine.Schedule(this, methodName, time, repeatRate); }
		public void CancelInvoke (string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public Coroutine StartCoroutine (IEnumerator routine) { Engine.Step(new Engine.Routine { owner = this, body = routine }); return new Coroutine(); }
		public Coroutine StartCoroutine (string methodName) { return StartCoroutine((IEnumerator)Engine.Call(this, methodName)); }
	}

	public sealed class Coroutine { }

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>Positions and angles add up along the parents; nothing is turned or scaled.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 e = parentTransform is null ? localEulerAngles : parentTransform.eulerAngles + localEulerAngles;
				return new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));
			}
			set { localEulerAngles = parentTransform is null ? value : value - parentTransform.eulerAngles; }
		}

		public Quaternion rotation { get { return new Quaternion { eulerAngles = eulerAngles }; } }

		/// <summary>Setting it keeps the local position.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			// Unlike Unity, whose parent setter keeps the world position.
			set
			{
				if (!(parentTransform is null)) parentTransform.children.Remove(this);
				parentTransform = value;
				if (!(value is null)) value.children.Add(this);
			}
		}

		public Transform GetChild (int index) { return children[index]; }
		/// <summary>
		/// Adds the angles to the local Euler angles, unlike Unity, which turns the object as a
		/// rotation about its own axes.
		/// </summary>
		public void Rotate (float xAngle, float yAngle, float zAngle) { localEulerAngles = localEulerAngles + new Vector3(xAngle, yAngle, zAngle); }
		static float Wrap (float a) { a %= 360; return a < 0 ? a + 360 : a; }
	}
}
