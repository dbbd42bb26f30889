// Stand-in for the Unity engine (not the engine): objects, components and transforms with the
// members the game's scripts call. Frames, messages and copies are run by Engine.cs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int lastID;
		readonly int instanceID = ++lastID;
		internal bool destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID()
		{
			return instanceID;
		}

		/// <summary>A destroyed object reads as false and compares equal to null, as in the engine.</summary>
		public static implicit operator bool(Object obj)
		{
			return !(obj is null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (a is null || b is null)
				return !a && !b;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return instanceID;
		}

		public override string ToString()
		{
			// Only the name is returned, unlike Unity, which also appends the type in brackets.
			return name;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.Destroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// Called on a child, this keeps its whole root hierarchy, unlike Unity, which does
			// this only for root objects and only warns for others.
			go.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		/// <summary>
		/// Any string is accepted, unlike Unity, which throws when the tag is not defined.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		/// <summary>Stand-in only: a prefab the host makes stays out of the scene (no Find, no messages).</summary>
		public bool prefab;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal void SetActiveQuietly(bool value)
		{
			active = value;
		}

		internal bool inScene
		{
			get { return !destroyed && !transform.root.gameObject.prefab; }
		}

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is sent, unlike Unity.
			active = value;
			if (value)
				Engine.Wake(this);
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			Engine.Wake(this);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
				Engine.Serialize(component);
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>This object and its descendants, depth first, skipping inactive ones.</summary>
		internal IEnumerable<GameObject> ActiveTree()
		{
			if (!activeInHierarchy)
				yield break;
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject go in child.gameObject.ActiveTree())
					yield return go;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return ActiveTree().SelectMany(go => go.components.OfType<T>()).ToArray();
		}

		public T GetComponentInParent<T>() where T : Component
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>Calls the named method, private ones too, on every script of this active object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method no script has is silently skipped, unlike Unity, which logs an error by
			// default.
			if (!destroyed && activeInHierarchy)
				foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
					Engine.Call(script, methodName, value);
		}

		public static GameObject Find(string name)
		{
			// The whole name is matched, unlike Unity, where a '/' makes it a path.
			return Engine.Scene().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.Scene().FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() where T : Component { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.Schedule(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		}

		public static void print(object message)
		{
			System.Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Position, scale and rotation. A child's position is kept relative to its parent (scaled by
	/// it, so a mirrored parent mirrors its children); rotation is not composed.
	/// </summary>
	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get
			{
				if (parentTransform == null)
					return localPosition;
				return parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
			}
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				Vector3 scale = parentTransform.lossyScale;
				Vector3 offset = value - parentTransform.position;
				localPosition = new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
			}
		}

		static float Divide(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				SetParent(value);
				position = world;
			}
		}

		internal void SetParent(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		/// <summary>A direct child by name, active or not.</summary>
		public Transform Find(string name)
		{
			// Unlike Unity, a '/' in the name is not read as a path.
			return children.FirstOrDefault(c => c.name == name);
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}
	}
}
