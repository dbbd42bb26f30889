// Stand-in for the Unity engine (not the engine): the host's part. It keeps the scene, runs frames
// (Awake, Start, FixedUpdate, Update, Invoke, Destroy, level loads), copies objects as Instantiate
// does and delivers messages. No physics, no rendering, no sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<string> buttons = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string pendingLevel;
		/// <summary>False while the host builds a scene: Awake then waits for the whole scene.</summary>
		static bool started;

		/// <summary>Builds the named scene's objects when Application.LoadLevel asks for it.</summary>
		public static Action<string> sceneBuilder;

		// ---- the host's input ------------------------------------------------------------------

		/// <summary>A touch for the next frame.</summary>
		public static void Touch(Vector2 position, TouchPhase phase = TouchPhase.Began)
		{
			touches.Add(new Touch { position = position, phase = phase });
		}

		/// <summary>A touch that begins on the middle of a GUI button, for the next frame.</summary>
		public static void Touch(GUITexture button)
		{
			Rect rect = button.GetScreenRect();
			Touch(new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2));
		}

		/// <summary>A button pressed down in the next frame.</summary>
		public static void Press(string button)
		{
			buttons.Add(button);
		}

		/// <summary>An axis value held until set again.</summary>
		public static void Axis(string axis, float value)
		{
			axes[axis] = value;
		}

		internal static Touch[] Touches() { return touches.ToArray(); }
		internal static bool Button(string name) { return buttons.Contains(name); }
		internal static float AxisValue(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }

		// ---- frames -----------------------------------------------------------------------------

		internal static List<GameObject> Scene()
		{
			return objects.Where(go => go.inScene).ToList();
		}

		/// <summary>Every live component of type T in the scene, inactive objects too.</summary>
		public static T[] FindAll<T>() where T : Component
		{
			return Scene().SelectMany(go => go.GetComponents<T>()).ToArray();
		}

		/// <summary>One frame of dt seconds (scaled by Time.timeScale).</summary>
		public static void Frame(float dt = 0.02f)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			AwakeAll();
			started = true;
			foreach (MonoBehaviour script in Scripts().Where(s => s.enabled && !s.started))
			{
				script.started = true;
				Call(script, "Start", null);
			}
			if (Time.timeScale > 0f)
				foreach (MonoBehaviour script in Scripts().Where(s => s.enabled && s.started))
					Call(script, "FixedUpdate", null);
			foreach (MonoBehaviour script in Scripts().Where(s => s.enabled && s.started))
				Call(script, "Update", null);
			RunInvokes();
			RunDestroys();
			touches.Clear();
			buttons.Clear();
			if (pendingLevel != null)
				LoadLevel();
		}

		public static void Frames(int count, float dt = 0.02f)
		{
			for (int i = 0; i < count; i++)
				Frame(dt);
		}

		static List<MonoBehaviour> Scripts()
		{
			return Scene().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		static void AwakeAll()
		{
			List<Component> waiting;
			while ((waiting = Scene().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components).Where(c => !c.awoken).ToList()).Count > 0)
				foreach (Component component in waiting)
					AwakeOne(component);
		}

		static void AwakeOne(Component component)
		{
			if (component.awoken || component.destroyed)
				return;
			component.awoken = true;
			if (component is MonoBehaviour)
				Call((MonoBehaviour)component, "Awake", null);
		}

		/// <summary>Awake for an object that became active, or got a component, during play.</summary>
		internal static void Wake(GameObject go)
		{
			if (started && go.inScene)
				foreach (GameObject child in go.ActiveTree().ToList())
					foreach (Component component in child.components.ToList())
						AwakeOne(component);
		}

		internal static void Call(MonoBehaviour target, string name, object argument)
		{
			if (target.destroyed)
				return;
			string key = target.GetType().FullName + "." + name;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[key] = method;
			}
			if (method == null)
				return;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static void Schedule(MonoBehaviour target, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { target = target, method = method, time = Time.time + delay, repeat = repeat });
		}

		static void RunInvokes()
		{
			Invocation due;
			while ((due = invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).FirstOrDefault()) != null)
			{
				if (due.repeat > 0f && !due.target.destroyed)
					due.time += due.repeat;
				else
					invokes.Remove(due);
				Call(due.target, due.method, null);
			}
		}

		// ---- destroying and loading --------------------------------------------------------------

		internal static void Destroy(Object obj, float delay)
		{
			if (obj)
				destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> entry in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(entry);
				DestroyNow(entry.Key);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component component = (Component)obj;
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				invokes.RemoveAll(i => i.target.destroyed);
				return;
			}
			foreach (Transform child in go.transform.children.ToList())
				DestroyNow(child.gameObject);
			go.transform.SetParent(null);
			foreach (Component component in go.components)
				component.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
			invokes.RemoveAll(i => i.target.destroyed);
		}

		/// <summary>
		/// The end of a frame that asked for a level: every object not kept goes, the host builds the
		/// scene, its objects wake, and the kept ones hear OnLevelWasLoaded.
		/// </summary>
		static void LoadLevel()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in Scene().Where(go => go.transform.parent == null && !go.kept))
				DestroyNow(go);
			destroys.RemoveAll(d => d.Key.destroyed);
			Application.loadedLevelName = level;
			started = false;
			if (sceneBuilder != null)
				sceneBuilder(level);
			AwakeAll();
			started = true;
			foreach (GameObject go in Scene().Where(go => go.kept))
				go.SendMessage("OnLevelWasLoaded", 0);
		}

		/// <summary>As the inspector leaves a new script: public arrays empty and strings "", not null.</summary>
		internal static void Serialize(Component script)
		{
			foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
				.Where(f => f.GetValue(script) == null))
				if (field.FieldType.IsArray)
					field.SetValue(script, Array.CreateInstance(field.FieldType.GetElementType(), 0));
				else if (field.FieldType == typeof(string))
					field.SetValue(script, string.Empty);
		}

		// ---- copies ----------------------------------------------------------------------------

		/// <summary>
		/// Copies the object with its children and the fields of every component: arrays and
		/// [Serializable] structs are copied, and references into the copied hierarchy point to the
		/// copies. A script's public fields are copied (its private state starts fresh), a stand-in
		/// component's fields all. Awake runs on the copy at once.
		/// </summary>
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Wake(copy);
			return map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.SetActiveQuietly(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			foreach (Component component in source.components.Skip(1))
			{
				Component made = (Component)Activator.CreateInstance(component.GetType());
				copy.Attach(made);
				map[component] = made;
			}
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, map).transform.SetParent(copy.transform);
			return copy;
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			bool standIn = source.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((standIn || field.IsPublic) && !field.IsNotSerialized)
						field.SetValue(copy, Remap(field.GetValue(source), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (!(obj is null))
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			Type type = value == null ? null : value.GetType();
			if (type != null && type.IsValueType && !type.IsPrimitive && !type.IsEnum && type.IsSerializable)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					field.SetValue(value, Remap(field.GetValue(value), map));
			return value;
		}

		// ---- a new run -------------------------------------------------------------------------

		/// <summary>
		/// What a restart of the program does: the scene, time, input and platforms start empty, the
		/// scripts' static fields return to their defaults, and PlayerPrefs is read from its file again.
		/// </summary>
		public static void Restart()
		{
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			touches.Clear();
			buttons.Clear();
			axes.Clear();
			pendingLevel = null;
			started = false;
			sceneBuilder = null;
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.timeScale = 1f;
			AudioListener.pause = false;
			Application.loadedLevelName = string.Empty;
			Social.Active = null;
			PlayerPrefs.path = PlayerPrefs.path;
			string engine = typeof(Engine).Assembly.GetName().Name;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => a.GetReferencedAssemblies().Any(r => r.Name == engine)))
				foreach (Type type in assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour))))
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!field.IsLiteral && !field.IsInitOnly)
							field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		}
	}
}
