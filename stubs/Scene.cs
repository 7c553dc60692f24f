// Stand-in for the Unity engine's scene: objects, components, transforms and the frame that runs their scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		/// <summary>
		/// True for any non-null reference, including destroyed objects, whereas Unity's check also
		/// reports destroyed objects as false.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here; a Component throws InvalidCastException,
			// whereas Unity would clone its whole object.
			var copy = Copy((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (var c in original.components.Skip(1))
				copy.Add((Component)c.MemberwiseClone());
			foreach (var child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}

		public static void Destroy(Object o)
		{
			// Takes effect at once, whereas Unity destroys at the end of the frame.
			if (o is Component c)
				c.gameObject.components.Remove(c);
			else if (o is GameObject g)
			{
				g.transform.parent = null;
				Engine.Prefab(g);
			}
		}

		public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;

		public static Object[] FindObjectsOfType(Type type) => Engine.scene.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		public List<Component> components = new List<Component>();
		internal bool kept;

		/// <summary>A new GameObject joins the scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = Add(new Transform());
			Engine.scene.Add(this);
		}

		internal T Add<T>(T c) where T : Component
		{
			c.gameObject = this;
			c.started = false;
			components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}

		public T AddComponent<T>() where T : Component, new() => Add(new T());
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Renderer renderer => GetComponent<Renderer>();

		/// <summary>This object's components of that type, then its children's, depth first.</summary>
		public Component[] GetComponentsInChildren(Type type) =>
			components.Where(type.IsInstanceOfType).Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren(type))).ToArray();

		public void SendMessage(string method, object value)
		{
			// A message that no component receives passes silently here, whereas Unity's default
			// SendMessage logs an error.
			foreach (var c in components.ToArray())
				Engine.Call(c, method, value);
		}

		public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.scene.Find(g => g.tag == tag);
	}

	public class Component : Object
	{
		internal bool started;

		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Renderer renderer => gameObject.GetComponent<Renderer>();
		public ParticleEmitter particleEmitter => gameObject.GetComponent<ParticleEmitter>();
	}

	public class MonoBehaviour : Component
	{
		/// <summary>Runs the routine to its first yield; each later frame resumes it once.</summary>
		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.routines.Add((this, routine));
			return new Coroutine();
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class Coroutine { }

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var (p, r) = (position, rotation);
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				(position, rotation) = (p, r);
			}
		}

		public Vector3 position
		{
			get => parent ? parent.TransformPoint(localPosition) : localPosition;
			set => localPosition = parent ? parent.InverseTransformPoint(value) : value;
		}

		public Quaternion rotation
		{
			get => parent ? parent.rotation * localRotation : localRotation;
			set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
				t = t?.children.Find(c => c.name == part);
			return t;
		}

		public void Translate(Vector3 translation) => position = TransformPoint(translation);
		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
		public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	/// <summary>No particles are simulated, so with autodestruct its object goes as soon as its emitter stops.</summary>
	public class ParticleAnimator : Component
	{
		public bool autodestruct;

		void Update()
		{
			if (autodestruct && !(particleEmitter && particleEmitter.emit))
				Destroy(gameObject);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public float pitch = 1;

		public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip?.name);
	}

	/// <summary>Runs the frames: scripts' messages are found by name, as the engine does.</summary>
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		public static List<string> log = new List<string>();
		internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();

		/// <summary>Takes the object and its children out of the scene: a prefab is a GameObject that is not in it.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (var t in go.GetComponentsInChildren(typeof(Transform)))
				scene.Remove(t.gameObject);
			return go;
		}

		internal static void Call(Component c, string message, object value = null)
		{
			var method = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
			if (method != null)
				Try(() => method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value }));
		}

		/// <summary>An exception prints one line, as in the engine's console, and the frame goes on.</summary>
		static bool Try(Func<object> run)
		{
			try
			{
				return run() is bool b && b;
			}
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				Debug.Log(e.GetType().Name + ": " + e.Message);
				return false;
			}
		}

		static void Each(string message)
		{
			foreach (var c in scene.ToArray().SelectMany(g => g.components.ToArray()))
				if (scene.Contains(c.gameObject) && c.gameObject.components.Contains(c))
					Call(c, message);
		}

		public static void Frame()
		{
			var waiting = routines.ToArray();
			foreach (var c in scene.ToArray().SelectMany(g => g.components.ToArray()).Where(c => !c.started))
			{
				c.started = true;
				Call(c, "Start");
			}
			if (Time.timeScale > 0)
				Each("FixedUpdate");
			Each("Update");
			foreach (var r in waiting)
				if (!scene.Contains(r.owner.gameObject) || !Try(() => r.routine.MoveNext()))
					routines.Remove(r);
			Each("LateUpdate");
			// OnGUI runs once a frame here, whereas Unity calls it once per GUI event, several
			// times a frame.
			GUI.drawn.Clear();
			Each("OnGUI");
			GUI.click = null;
			GUI.slider = null;
			Input.keys.Clear();
			if (Application.pending != null)
				Load(Application.pending);
		}

		/// <summary>Replaces the scene, but for what DontDestroyOnLoad keeps, with the level that Application.build makes.</summary>
		public static void Load(string level)
		{
			Application.pending = null;
			scene.RemoveAll(g => !g.kept);
			Application.loadedLevelName = level;
			Application.build(level);
		}
	}
}
