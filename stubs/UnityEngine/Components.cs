// Stand-in for the Unity engine: the built-in components and assets that the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }

	/// <summary>Moves by its velocity each fixed step unless kinematic; no gravity, no contact response.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>A box along the axes at its object's position.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The size is not multiplied by the object's scale, and its rotation is ignored. Unity's
		/// BoxCollider instead scales and turns with its transform.
		/// </summary>
		float Min (int axis) { return Axis(transform.position + center, axis) - Axis(size, axis) / 2; }
		float Max (int axis) { return Axis(transform.position + center, axis) + Axis(size, axis) / 2; }
		static float Axis (Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		internal bool Overlaps (BoxCollider other)
		{
			for (int i = 0; i < 3; i++) if (Min(i) >= other.Max(i) || other.Min(i) >= Max(i)) return false;
			return true;
		}

		internal bool Holds (Vector3 p)
		{
			for (int i = 0; i < 3; i++) if (Axis(p, i) < Min(i) || Axis(p, i) > Max(i)) return false;
			return true;
		}

		/// <summary>Distance along the ray to the box, or -1 when it misses.</summary>
		internal float Ray (Vector3 origin, Vector3 direction)
		{
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = Axis(origin, i), d = Axis(direction, i);
				if (d == 0)
				{
					if (o < Min(i) || o > Max(i)) return -1;
					continue;
				}
				float t1 = (Min(i) - o) / d, t2 = (Max(i) - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}

		internal Rigidbody body
		{
			get
			{
				for (Transform t = transform; !(t is null); t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
				return null;
			}
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			foreach (BoxCollider box in Engine.Live<BoxCollider>().Where(b => !b.Holds(origin)))
			{
				float d = box.Ray(origin, direction);
				if (d >= 0 && d <= best) { best = d; hitInfo.collider = box; }
			}
			return !(hitInfo.collider is null);
		}

		internal static void Step (float dt)
		{
			foreach (Rigidbody rb in Engine.Live<Rigidbody>().Where(r => !r.isKinematic))
				rb.transform.position = rb.transform.position + rb.velocity * dt;
			List<BoxCollider> boxes = Engine.Live<BoxCollider>().ToList();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					Rigidbody ra = a.body, rb = b.body;
					if (a.gameObject != b.gameObject && (!(ra is null) || !(rb is null)) && ra != rb && a.Overlaps(b)) now.Add((a, b));
				}
			Engine.Contacts(now);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop is called. In Unity it turns false by itself when a
		/// non-looping clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
		public float fieldOfView = 60;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Mesh : Object
	{
		public Vector2[] uv = new Vector2[0];
	}

	/// <summary>Each copy of an object gets its own mesh.</summary>
	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
		public int fontSize;
	}

	/// <summary>Drawn over the box of viewport size localScale centred at its position.</summary>
	public class GUITexture : Behaviour
	{
		public Color color = Color.grey;
		public Texture texture;

		public Rect GetScreenRect ()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w / 2, p.y * Screen.height - h / 2, w, h);
		}

		public bool HitTest (Vector2 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}
}
