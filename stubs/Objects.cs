// Stand-in of the Unity engine (not Unity's code): scene objects, components and the frame loop
// that the host (example/) calls, with only the members that the scripts in src/ use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Clones the object with its children. Public fields are copied, and references into the
		/// cloned tree point at their counterparts in the clone.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = original.Copy(null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component)
					foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						field.SetValue(pair.Value, Counterpart(field.GetValue(pair.Key), map));
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (MonoBehaviour behaviour in map.Values.OfType<MonoBehaviour>())
				if (behaviour.gameObject.activeInHierarchy)
					behaviour.Wake();
			return clone;
		}

		static object Counterpart(object value, Dictionary<Object, Object> map)
		{
			if (value is Object original && map.TryGetValue(original, out Object clone))
				return clone;
			if (value is IList list and not Array)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Counterpart(item, map));
				return copy;
			}
			return value;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();

		public Transform transform;

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Joins the scene. A transformType of RectTransform makes a UI object.
		/// </summary>
		public GameObject(string name, Type transformType = null)
		{
			this.name = name;
			transform = (Transform)AddComponent(transformType ?? typeof(Transform));
			all.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return all.Find(g => g.name == name && g.activeInHierarchy);
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name, transform.GetType()) { activeSelf = activeSelf };
			copy.transform.Attach(parent);
			map[this] = copy;
			foreach (Component component in components)
				map[component] = component is Transform ? copy.transform : copy.AddComponent(component.GetType());
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled
		{
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((Time.time + time, this, methodName));
		}

		internal void Wake()
		{
			if (!awake)
			{
				awake = true;
				Call("Awake");
			}
		}

		internal void Call(string method)
		{
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		Transform m_Parent;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// Setting the parent keeps the world pose.
		/// </summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
			}
		}

		internal void Attach(Transform value)
		{
			m_Parent?.children.Remove(this);
			m_Parent = value;
			value?.children.Add(this);
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.Inverse() * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
		}

		public void Rotate(float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler(x, y, z);
		}

		/// <summary>
		/// Direct children only, active or not.
		/// </summary>
		public Transform Find(string name)
		{
			return children.Find(c => c.gameObject.name == name);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	/// <summary>
	/// The host's side of the engine: it runs the frames and empties the scene.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<(float time, MonoBehaviour behaviour, string method)> invokes = new List<(float, MonoBehaviour, string)>();

		/// <summary>
		/// Runs one frame: Awake where it has not run, Start before a behaviour's first Update,
		/// Update, the tweens, then the invokes that have come due.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds;
			Time.time += seconds;
			List<MonoBehaviour> behaviours = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in behaviours)
				if (b.gameObject.activeInHierarchy)
					b.Wake();
			foreach (MonoBehaviour b in behaviours)
				if (b.isActiveAndEnabled && b.awake && !b.started)
				{
					b.started = true;
					b.Call("Start");
				}
			foreach (MonoBehaviour b in behaviours)
				if (b.isActiveAndEnabled && b.started)
					b.Call("Update");
			LeanTween.Update();
			for (var due = NextDue(); due.behaviour != null; due = NextDue())
			{
				invokes.Remove(due);
				due.behaviour.Call(due.method);
			}
			Input.keysDown.Clear();
		}

		static (float time, MonoBehaviour behaviour, string method) NextDue()
		{
			return invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).FirstOrDefault();
		}

		/// <summary>
		/// Empties the scene and the engine's statics, between two scenes.
		/// </summary>
		public static void Clear()
		{
			GameObject.all.Clear();
			invokes.Clear();
			LeanTween.Clear();
			Input.keysDown.Clear();
			Time.time = 0;
		}
	}
}
