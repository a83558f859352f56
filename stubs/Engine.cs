// Stand-in for the Unity engine (not Unity itself): objects, components, the life cycle called by
// name, the frame loop with triggers, scenes and prefabs, as the game's scripts and example/ use them.
// Engine is the player's side: example/ registers scenes and prefabs here and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Alive(Object o)
		{
			return !(o is null) && !o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return Alive(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object o)
		{
			if (o)
				Engine.doomed.Add(o);
		}

		/// <summary>
		/// Only a GameObject is accepted here: a component argument throws InvalidCastException,
		/// whereas Unity accepts a component and keeps its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object o)
		{
			((GameObject)o).keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.Live().OfType<T>().ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject g = (GameObject)(Object)original;
			return Instantiate(original, g.transform.position, g.transform.rotation);
		}

		/// <summary>
		/// Only GameObjects can be cloned here, and any other original throws InvalidCastException.
		/// Unity also takes a component, clones its GameObject and returns the copied component.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)(Object)Engine.Clone((GameObject)(Object)original, position, rotation);
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, keep;
		internal readonly List<Component> comps = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			comps.Add(new Transform { go = this });
			Engine.all.Add(this);
		}

		public Transform transform { get { return (Transform)comps[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { go = this };
			comps.Add(c);
			Engine.Wake(this);
			return c;
		}

		public T GetComponent<T>()
		{
			return comps.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return Engine.Tree(this, true).SelectMany(g => g.comps.OfType<T>()).ToArray();
		}

		public static GameObject Find(string name)
		{
			return Engine.all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, live;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return go.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set { on = value; Engine.Refresh(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		internal Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			// World position here ignores the parents' localScale; Unity scales the local position
			// by it.
			get { return up is null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up is null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
		}

		public Quaternion rotation
		{
			get { return up is null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Transform parent
		{
			get { return up; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				up?.children.Remove(this);
				up = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
				Engine.Wake(go);
			}
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 target)
		{
			if ((target - position).sqrMagnitude > 0)
				rotation = Quaternion.LookRotation(target - position);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}
	}

	/// <summary>The player's side: scenes, prefabs, frames. A frame is 1/50 s.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Action> later = new List<Action>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static object pending;
		internal static Scene scene;
		static int hold;

		/// <summary>Forgets every object, scene, prefab and saved pref, as a new process would.</summary>
		public static void Reset(int seed)
		{
			foreach (GameObject g in all.ToList())
				Kill(g);
			doomed.Clear();
			later.Clear();
			prefabs.Clear();
			scenes.Clear();
			PlayerPrefs.data.Clear();
			pending = null;
			Time.timeScale = 1;
			Time.time = 0;
			Time.frameCount = 0;
			Random.InitState(seed);
		}

		/// <summary>Registers the builder of the next build index.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes.Add((name, build));
		}

		/// <summary>Registers a prefab for Resources.Load; it is kept over scene loads.</summary>
		public static void AddPrefab(string name, GameObject prefab)
		{
			Transform root = prefab.transform;
			while (!(root.parent is null))
				root = root.parent;
			root.gameObject.keep = true;
			prefabs[name] = prefab;
		}

		public static void Frame()
		{
			Time.frameCount++;
			Each("Start");
			List<Action> due = later.ToList();
			later.Clear();
			foreach (Action a in due)
				Guard(a, "callback");
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				Triggers();
			}
			Each("Start");
			Each("Update");
			Time.time += Time.deltaTime;
			Flush();
		}

		/// <summary>End of a frame or command: destroys what was destroyed and loads a requested scene;
		/// true when a scene was loaded.</summary>
		public static bool Flush()
		{
			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				Kill(o);
			}
			if (pending == null)
				return false;
			object wanted = pending;
			pending = null;
			int index = wanted is int i ? i : scenes.FindIndex(s => s.name == (string)wanted);
			if (index < 0 || index >= scenes.Count)
			{
				Debug.Log("Scene '" + wanted + "' couldn't be loaded: it is not in the build");
				return false;
			}
			foreach (GameObject g in all.Where(g => g.transform.parent is null && !g.keep).ToList())
				Kill(g);
			scene = new Scene { name = scenes[index].name };
			int first = all.Count;
			hold++;
			scenes[index].build();
			hold--;
			foreach (GameObject g in all.Skip(first).ToList())
				Wake(g);
			return true;
		}

		internal static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
		{
			yield return g;
			foreach (Transform child in g.transform.children.ToList())
				if (!activeOnly || child.go.active)
					foreach (GameObject x in Tree(child.go, activeOnly))
						yield return x;
		}

		internal static IEnumerable<Component> Live()
		{
			return all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).ToList();
		}

		static bool Runs(Component c)
		{
			return !c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
		}

		/// <summary>Awake and OnEnable/OnDisable for the object and its children, as their state now asks.</summary>
		internal static void Wake(GameObject g)
		{
			if (hold > 0)
				return;
			foreach (GameObject x in Tree(g, false).ToList())
				foreach (Component c in x.comps.ToList())
				{
					if (!c.awoken && x.activeInHierarchy)
					{
						c.awoken = true;
						Call(c, "Awake");
					}
					Refresh(c);
				}
		}

		internal static void Refresh(Component c)
		{
			if (hold > 0 || !c.awoken || Runs(c) == c.live)
				return;
			c.live = !c.live;
			Call(c, c.live ? "OnEnable" : "OnDisable");
		}

		static void Each(string method)
		{
			foreach (Component c in Live())
				if (Runs(c) && (method != "Start" || !c.started))
				{
					c.started |= method == "Start";
					Call(c, method);
				}
		}

		static void Call(Component c, string method, Collider other = null)
		{
			if (!methods.TryGetValue((c.GetType(), method), out MethodInfo m))
				methods[(c.GetType(), method)] = m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, other is null ? Type.EmptyTypes : new[] { typeof(Collider) }, null);
			if (m != null)
				Guard(() => m.Invoke(c, other is null ? null : new object[] { other }), c.GetType().Name + "." + method);
		}

		/// <summary>Runs a call; an exception is printed and the frame goes on, as in Unity.</summary>
		public static void Guard(Action a, string where)
		{
			try
			{
				a();
			}
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				Console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + where + ")");
			}
		}

		/// <summary>
		/// Any two live colliders count as overlapping when their centres are closer than the sum
		/// of their radii, with no Rigidbody needed, and only OnTriggerEnter is sent. Unity needs a
		/// Rigidbody on one of the two, tests real shapes and also sends OnTriggerStay and
		/// OnTriggerExit.
		/// </summary>
		static void Triggers()
		{
			List<Collider> cs = Live().OfType<Collider>().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
					if (Vector3.Distance(cs[i].transform.position, cs[j].transform.position) < cs[i].radius + cs[j].radius)
						now.Add((cs[i], cs[j]));
			List<(Collider, Collider)> entered = now.Where(p => !touching.Contains(p)).ToList();
			touching = now;
			foreach ((Collider a, Collider b) in entered)
			{
				foreach (Component c in a.go.comps.ToList())
					if (Runs(c))
						Call(c, "OnTriggerEnter", b);
				foreach (Component c in b.go.comps.ToList())
					if (Runs(c))
						Call(c, "OnTriggerEnter", a);
			}
		}

		static void Kill(Object o)
		{
			if (o.destroyed)
				return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList())
					Kill(child.go);
				foreach (Component c in g.comps.ToList())
					Kill(c);
				g.transform.up?.children.Remove(g.transform);
				all.Remove(g);
			}
			else
			{
				Component c = (Component)o;
				// Only OnDisable is sent to a destroyed component; Unity also sends OnDestroy.
				if (c.live)
				{
					c.live = false;
					Call(c, "OnDisable");
				}
				if (!(c is Transform))
					c.go.comps.Remove(c);
			}
			o.destroyed = true;
		}

		/// <summary>Clones the object, its children and its components' fields; fields pointing inside the
		/// original point at the copy.</summary>
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			hold++;
			GameObject root = Copy(original, null, map);
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						if (v is Object o && map.TryGetValue(o, out Object n))
							f.SetValue(c, n);
						else if (v is Object[] a && a.Any(x => !(x is null) && map.ContainsKey(x)))
						{
							Object[] b = (Object[])a.Clone();
							for (int i = 0; i < b.Length; i++)
								if (!(b[i] is null) && map.TryGetValue(b[i], out n))
									b[i] = n;
							f.SetValue(c, b);
						}
					}
			root.name = original.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			hold--;
			Wake(root);
			return root;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = g;
			map[original.transform] = g.transform;
			g.transform.up = parent;
			parent?.children.Add(g.transform);
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			g.transform.localScale = original.transform.localScale;
			foreach (Component c in original.comps.Skip(1))
			{
				// MemberwiseClone copies every field, serialized or not, and leaves lists shared
				// with the original. Unity's Instantiate copies only serialized fields and gives
				// the copy its own lists.
				Component k = (Component)c.Copy();
				k.go = g;
				k.awoken = k.started = k.live = false;
				g.comps.Add(k);
				map[c] = k;
			}
			foreach (Transform child in original.transform.children)
				Copy(child.go, g.transform, map);
			return g;
		}
	}
}
