// Stand-in for the Unity engine: the player loop, scene loading, Invoke and coroutines,
// Instantiate, and a plain physics of boxes along the axes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The engine's side that the host drives: Start, Frame, Focus, Prefab and Reset.</summary>
	public static class Engine
	{
		public const float frameTime = 0.02f;
		internal static double clock;
		internal static int levelToLoad = -1;
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static List<Object> doomed = new List<Object>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static HashSet<(BoxCollider, BoxCollider)> colliding = new HashSet<(BoxCollider, BoxCollider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static Action<int> loader;
		static bool building;
		static long frame;

		internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double due; public long frame; }

		/// <summary>Registers the host's scene builder and loads the first scene.</summary>
		public static void Start (Action<int> sceneLoader, int level)
		{
			loader = sceneLoader;
			Load(level);
		}

		/// <summary>A clean state: no scene, time 0, PlayerPrefs in an empty file of their own, no input, Random seeded with 0.</summary>
		public static void Reset ()
		{
			Clear();
			clock = 0; Time.timeScale = 1; levelToLoad = -1;
			AudioListener.volume = 1;
			Input.touches.Clear(); Input.acceleration = Vector3.zero;
			PlayerPrefs.Open(Path.GetTempFileName());
			Random.seed = 0;
		}

		/// <summary>Keeps an object and its children out of the scene, as a prefab.</summary>
		public static void Prefab (GameObject g)
		{
			g.inScene = false;
			foreach (Transform child in g.transform.children) Prefab(child.gameObject);
		}

		public static void Focus (bool focus)
		{
			foreach (GameObject g in Live().ToList()) Send(g, "OnApplicationFocus", focus);
		}

		public static void Frame ()
		{
			frame++;
			Time.deltaTime = frameTime * Time.timeScale;
			clock += Time.deltaTime;
			bool started;
			do
			{
				started = false;
				foreach (MonoBehaviour mb in Behaviours().Where(b => b.awoken && !b.started && b.enabled))
				{
					mb.started = started = true;
					Call(mb, "Start");
				}
			} while (started);
			// FixedUpdate and the physics step run exactly once a frame, using that frame's
			// deltaTime, and not at all while timeScale is 0. Unity runs FixedUpdate at its own
			// fixed step, zero or more times a frame, so at timeScale 0.5 this stub takes
			// half-length steps every frame where Unity takes full steps every other frame.
			if (Time.timeScale > 0)
			{
				Broadcast("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			Broadcast("Update");
			foreach (Invocation i in invokes.Where(i => i.due <= clock + 1e-6).OrderBy(i => i.due).ToList())
			{
				if (!invokes.Contains(i)) continue;
				if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
				if (!i.owner.destroyed) Call(i.owner, i.method);
			}
			foreach (Routine r in routines.ToList())
				if (r.frame < frame && r.due <= clock + 1e-6) Step(r);
			Broadcast("OnGUI");
			Input.EndFrame();
			foreach (Object o in doomed.ToList()) Remove(o);
			doomed.Clear();
			if (levelToLoad >= 0) Load(levelToLoad);
		}

		static void Load (int level)
		{
			Clear();
			levelToLoad = -1;
			Application.loadedLevel = level;
			building = true;
			loader(level);
			building = false;
			Console.WriteLine("Loaded level " + level);
			foreach (GameObject g in objects.ToList()) Awaken(g);
		}

		/// <summary>Every object goes, prefabs too, with what was pending for them.</summary>
		static void Clear ()
		{
			foreach (GameObject g in objects.ToList()) Remove(g);
			invokes.Clear(); routines.Clear(); doomed.Clear(); touching.Clear(); colliding.Clear();
		}

		internal static void Created (GameObject g)
		{
			g.inScene = true;
			objects.Add(g);
		}

		internal static IEnumerable<GameObject> Live () { return objects.Where(g => g.inScene && g.activeInHierarchy); }

		internal static IEnumerable<T> Live<T> () { return Live().SelectMany(g => g.components.OfType<T>()).ToList(); }

		static IEnumerable<MonoBehaviour> Behaviours () { return Live<MonoBehaviour>().Where(b => !b.destroyed && b.gameObject.activeInHierarchy); }

		static void Broadcast (string message)
		{
			foreach (MonoBehaviour mb in Behaviours().Where(b => b.started && b.enabled)) Call(mb, message);
		}

		internal static void Send (GameObject g, string message, object argument)
		{
			if (g.destroyed || !g.activeInHierarchy) return;
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Call(mb, message, argument);
		}

		/// <summary>Calls a script's method by name, private ones included; a fault is printed, as Unity logs it.</summary>
		internal static object Call (MonoBehaviour mb, string name, object argument = null)
		{
			if (!methods.TryGetValue((mb.GetType(), name), out MethodInfo m))
				methods[(mb.GetType(), name)] = m = mb.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { argument }); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); return null; }
		}

		internal static void Awaken (GameObject g)
		{
			if (building || !g.inScene || !g.activeInHierarchy) return;
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			foreach (Transform child in g.transform.children.ToList()) Awaken(child.gameObject);
		}

		internal static void Schedule (MonoBehaviour owner, string method, float delay, float rate)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = clock + delay, rate = rate });
		}

		internal static void Step (Routine r)
		{
			routines.Remove(r);
			try { if (r.owner.destroyed || !r.body.MoveNext()) return; }
			catch (Exception e) { Console.Error.WriteLine(e); return; }
			r.frame = frame;
			r.due = r.body.Current is WaitForSeconds w ? clock + w.seconds : 0;
			routines.Add(r);
		}

		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.eulerAngles = rotation.Value.eulerAngles;
			}
			Awaken(copy);
			return map[original];
		}

		static GameObject Copy (GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		/// <summary>References into the copied hierarchy point at the copies; meshes and materials are copied.</summary>
		static void CopyFields (Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Every field down to MonoBehaviour is copied, private and non-serialized ones
					// included, and a List or array is shared by reference. Unity's Instantiate
					// copies only serialized fields and gives the copy its own lists and arrays.
					object v = f.GetValue(source);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					else if (v is Mesh mesh) v = new Mesh { uv = (Vector2[])mesh.uv?.Clone() };
					else if (v is Material material) v = new Material { mainTexture = material.mainTexture };
					f.SetValue(copy, v);
				}
			if (source is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
		}

		internal static void Destroy (Object obj, bool now)
		{
			if (obj is null || obj.destroyed) return;
			if (now) Remove(obj); else doomed.Add(obj);
		}

		static void Remove (Object obj)
		{
			if (obj.destroyed) return;
			obj.destroyed = true;
			if (obj is Component c) { c.gameObject.components.Remove(c); return; }
			GameObject g = (GameObject)obj;
			foreach (Component component in g.components) component.destroyed = true;
			foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
			g.transform.parent = null;
			objects.Remove(g);
		}

		/// <summary>Begun and ended overlaps of boxes, one of them with a Rigidbody, since the last step.</summary>
		internal static void Contacts (HashSet<(BoxCollider, BoxCollider)> now)
		{
			foreach (var p in now.Where(p => !touching.Contains(p))) Contact(p.Item1, p.Item2, true);
			foreach (var p in touching.Where(p => !now.Contains(p))) Contact(p.Item1, p.Item2, false);
			touching = now;
		}

		/// <summary>A contact that began as a collision ends as one, whatever became of its boxes since.</summary>
		static void Contact (BoxCollider a, BoxCollider b, bool enter)
		{
			if (enter ? !a.isTrigger && !b.isTrigger && colliding.Add((a, b)) : colliding.Remove((a, b)))
			{
				string message = enter ? "OnCollisionEnter" : "OnCollisionExit";
				Send(a.gameObject, message, new Collision { gameObject = b.gameObject });
				Send(b.gameObject, message, new Collision { gameObject = a.gameObject });
			}
			else if (enter)
			{
				Send(a.gameObject, "OnTriggerEnter", b);
				Send(b.gameObject, "OnTriggerEnter", a);
			}
		}
	}
}
