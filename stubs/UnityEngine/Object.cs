// Stand-in for the Unity engine (UnityEngine.dll), which can't be had here: a plain object model
// with only the members that the game's scripts call. Not the engine, and no renderer.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Copies a prefab into the scene with fresh components; Awake and OnEnable run once all of
		/// them are on the copy.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.SetActive(false);
			foreach (Component component in source.components)
			{
				if (!(component is Transform))
				{
					// Only the component types are copied, so fields start at their defaults and
					// children are not cloned. Unity copies field values and the whole hierarchy.
					copy.AddComponent(component.GetType());
				}
			}
			copy.SetActive(true);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Destruction is immediate here, whereas Unity defers it to the end of the frame.
			if (obj == null)
			{
				return;
			}
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
			{
				gameObject.DestroyObject();
			}
			else
			{
				Component component = (Component)obj;
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject gameObject = target as GameObject;
			(gameObject ?? ((Component)target).gameObject).keptOnLoad = true;
		}

		// As in the engine, a destroyed object compares equal to null and counts as false.
		public static bool operator ==(Object a, Object b)
		{
			bool aGone = ReferenceEquals(a, null) || a.destroyed;
			bool bGone = ReferenceEquals(b, null) || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return obj != null;
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Animation animation { get { return owner.GetComponent<Animation>(); } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled calls no OnEnable or OnDisable in this stub, unlike Unity.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Host.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Host.StopCoroutines(this);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.InvokeRepeating(this, methodName, time, repeatRate);
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		bool active = true;

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		internal bool activeInHierarchy
		{
			get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		/// <summary>An asset (inScene false) is never found and runs no messages.</summary>
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene)
			{
				live.Add(this);
			}
			else
			{
				active = false;
			}
		}

		public static GameObject Find(string name)
		{
			return live.Find(obj => obj.activeInHierarchy && obj.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return live.Find(obj => obj.activeInHierarchy && obj.tag == tag);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			active = value;
			if (wasActive != activeInHierarchy)
			{
				Notify(activeInHierarchy);
			}
		}

		// Awake and OnEnable, or OnDisable, for this object and the children that follow it.
		void Notify(bool enable)
		{
			foreach (Component component in components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null)
				{
					Wake(behaviour, enable);
				}
			}
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.active)
				{
					child.gameObject.Notify(enable);
				}
			}
		}

		void Wake(MonoBehaviour behaviour, bool enable)
		{
			if (enable && !behaviour.awoken)
			{
				behaviour.awoken = true;
				Host.Call(behaviour, "Awake", null);
			}
			if (behaviour.enabled && behaviour.awoken && !behaviour.destroyed)
			{
				Host.Call(behaviour, enable ? "OnEnable" : "OnDisable", null);
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(component => component is T);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.owner = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && activeInHierarchy)
			{
				Wake(behaviour, true);
			}
			return component;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on each component. A native plugin's
		/// event with several arguments comes as an object[] of them.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToArray())
			{
				Host.Call(component, methodName, value);
			}
		}

		internal void DestroyObject()
		{
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.DestroyObject();
			}
			if (activeInHierarchy)
			{
				Notify(false);
			}
			destroyed = true;
			foreach (Component component in components)
			{
				component.destroyed = true;
			}
			live.Remove(this);
			transform.parent = null;
		}
	}

	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = world;
			}
		}

		public Vector3 position
		{
			// Only parent offsets add up here. Parent rotation and scale are ignored, unlike
			// Unity.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// In degrees, turned about z, then x, then y, as the engine's scene files give them.
		public Vector3 eulerAngles;

		/// <summary>Moves along the local axes (the engine's default, Space.Self).</summary>
		public void Translate(Vector3 translation)
		{
			localPosition = localPosition + Turn(translation);
		}

		Vector3 Turn(Vector3 v)
		{
			double z = eulerAngles.z * Math.PI / 180, x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180;
			v = new Vector3((float)(v.x * Math.Cos(z) - v.y * Math.Sin(z)), (float)(v.x * Math.Sin(z) + v.y * Math.Cos(z)), v.z);
			v = new Vector3(v.x, (float)(v.y * Math.Cos(x) - v.z * Math.Sin(x)), (float)(v.y * Math.Sin(x) + v.z * Math.Cos(x)));
			return new Vector3((float)(v.x * Math.Cos(y) + v.z * Math.Sin(y)), v.y, (float)(v.z * Math.Cos(y) - v.x * Math.Sin(y)));
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			if (gameObject.activeInHierarchy)
			{
				found.AddRange(gameObject.components.FindAll(component => component is T).ConvertAll(component => (T)component));
				foreach (Transform child in children)
				{
					found.AddRange(child.GetComponentsInChildren<T>());
				}
			}
			return found.ToArray();
		}
	}
}
