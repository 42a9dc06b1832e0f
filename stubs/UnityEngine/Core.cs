// Stands in for the Unity engine, which does not run here: only the members that the game's scripts
// call, doing plainly what Unity does for them. There is no physics simulation and no rendering;
// Host runs the frames and clears the scene, as Unity's player loop and scene loading would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal virtual bool Dead => destroyed;
		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null and is false.
		public static bool operator ==(Object a, Object b) => a is null || a.Dead ? b is null || b.Dead : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;

		/// <summary>
		/// Only a GameObject can be cloned in this stub; any other Object fails the cast, while
		/// Unity also clones components and assets.
		/// </summary>
		public static Object Instantiate(Object original) => ((GameObject)original).Clone(null);
		/// <summary>
		/// Destruction takes effect at once and a component passed here is left in place; Unity
		/// destroys after the current Update loop and also removes single components.
		/// </summary>
		public static void Destroy(Object o) => (o as GameObject)?.Destroy();
		public static T FindObjectOfType<T>() where T : Object => Host.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.roots.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public bool CompareTag(string value) => tag == value;

		public T AddComponent<T>() where T : Component
		{
			// Awake waits for the next Host.Frame here, where Unity calls it inside AddComponent
			// on an active object.
			T component = Activator.CreateInstance<T>();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T component = t.gameObject.GetComponent<T>();
				if (component != null) return component;
			}
			return default;
		}

		// Calls the method of that name, private ones too, on every script of this object.
		public void SendMessage(string method, object value = null)
		{
			// A name that no script defines does nothing here, where Unity's default options log
			// an error.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) script.Call(method, value);
		}

		public static GameObject Find(string name) => Host.Active().FirstOrDefault(g => g.name == name);
		public static GameObject FindWithTag(string tag) => Host.Active().FirstOrDefault(g => g.tag == tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active().Where(g => g.tag == tag).ToArray();

		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));

		internal void Destroy()
		{
			foreach (GameObject g in Tree()) g.destroyed = true;
			transform.Detach();
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject clone = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, activeSelf = activeSelf };
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			// Fields are copied as they stand, so a reference into the original's hierarchy still
			// points at the original; Unity redirects such references to the matching clone.
			foreach (Component c in components.Skip(1)) clone.components.Add(c.CloneTo(clone));
			foreach (Transform child in transform.children.ToList()) child.gameObject.Clone(clone.transform);
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override bool Dead => destroyed || gameObject.Dead;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

		internal virtual Component CloneTo(GameObject owner)
		{
			Component clone = (Component)MemberwiseClone();
			clone.gameObject = owner;
			return clone;
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Like Unity, a new parent keeps the world position and rotation.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Detach();
				parentTransform = value;
				if (value == null) Host.roots.Add(gameObject); else value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Vector3 right => rotation * new Vector3(1, 0, 0);
		public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
		public Transform FindChild(string name) => Find(name);

		internal void Detach()
		{
			if (parentTransform == null) Host.roots.Remove(gameObject); else parentTransform.children.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		private List<(float at, string method)> invokes = new List<(float, string)>();
		private List<(float at, IEnumerator routine)> routines = new List<(float, IEnumerator)>();

		public void Invoke(string method, float time) => invokes.Add((Time.time + time, method));

		// As in Unity, the coroutine runs to its first yield at once.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
		}

		internal void RunTimers()
		{
			foreach (var invoke in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(invoke);
				Call(invoke.method);
			}
			foreach (var routine in routines.Where(r => r.at <= Time.time).ToList())
			{
				routines.Remove(routine);
				// A coroutine started earlier in this frame, in Start or Update, is already due
				// and steps again now; Unity resumes after a yield of null only on the next frame.
				StartCoroutine(routine.routine);
			}
		}

		internal void Call(string method, object value = null)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		internal override Component CloneTo(GameObject owner)
		{
			MonoBehaviour clone = (MonoBehaviour)base.CloneTo(owner);
			clone.awoken = clone.started = false;
			clone.invokes = new List<(float, string)>();
			clone.routines = new List<(float, IEnumerator)>();
			return clone;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>
	/// Does the part of Unity's player loop that the scripts rely on.
	/// </summary>
	public static class Host
	{
		internal static List<GameObject> roots = new List<GameObject>();

		internal static IEnumerable<GameObject> Active() => roots.ToList().SelectMany(r => r.Tree()).Where(g => g.activeInHierarchy);
		static List<MonoBehaviour> Scripts() => Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		// Runs one frame: Awake for objects first active, Start before the first Update, then
		// FixedUpdate, Update, due invokes and coroutines, and LateUpdate. Input lasts one frame.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour s in Scripts().Where(s => !s.awoken))
			{
				s.awoken = true;
				s.Call("Awake");
			}
			foreach (MonoBehaviour s in Scripts().Where(s => s.enabled && !s.started))
			{
				s.started = true;
				s.Call("Start");
			}
			// FixedUpdate runs once per frame with the frame's deltaTime, where Unity runs it at a
			// fixed step, zero or more times a frame.
			Each("FixedUpdate");
			Each("Update");
			foreach (MonoBehaviour s in Scripts()) if (!s.Dead) s.RunTimers();
			Each("LateUpdate");
			Input.keysDown.Clear();
			Input.mouseDown = Input.mouseUp = false;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour s in Scripts()) if (s.enabled && s.started && s.gameObject.activeInHierarchy && !s.Dead) s.Call(method);
		}

		// Unloads the scene, as loading another one does.
		public static void Clear()
		{
			foreach (GameObject root in roots.ToList()) root.Destroy();
			// Time.time and the time scale are reset here; Unity keeps both across scene loads.
			Time.time = 0;
			Time.timeScale = 1;
			Physics.ignored.Clear();
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Input
	{
		// Set by the driver as the device would; key presses and button changes last one frame.
		public static Vector3 acceleration, mousePosition;
		public static HashSet<string> keysDown = new HashSet<string>();
		public static bool mouseDown, mouseUp;
		public static bool GetKeyDown(string key) => keysDown.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
		public static float Abs(float value) => Math.Abs(value);
		public static float Sin(float value) => (float)Math.Sin(value);
	}

	public struct Vector2
	{
		public float x, y;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		// Degrees about z, then x, then y, as Unity turns them.
		public static Quaternion Euler(Vector3 e) => Axis(e.y, new Vector3(0, 1, 0)) * Axis(e.x, new Vector3(1, 0, 0)) * Axis(e.z, new Vector3(0, 0, 1));
		static Quaternion Axis(float degrees, Vector3 axis)
		{
			float s = (float)Math.Sin(degrees * Math.PI / 360);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(degrees * Math.PI / 360));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public class HideInInspectorAttribute : Attribute
	{
	}
}
