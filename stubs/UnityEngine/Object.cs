// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with messages, Instantiate, Destroy and DontDestroyOnLoad as
// ../shared/engine.md gives them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HideFlags
	{
		None,
		HideAndDontSave
	}

	public class Object
	{
		internal bool destroyed;
		private string objectName;

		public string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public HideFlags hideFlags { get; set; }

		internal virtual bool IsDead { get { return destroyed; } }

		// A destroyed object equals null, as the engine's objects do
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.IsDead;
			bool bNull = (object)b == null || b.IsDead;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object obj) { return obj != null; }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here: a component passed in leaves source null and
			// throws, while Unity clones the component's object.
			GameObject source = original as GameObject;
			return Engine.Copy(source, source.transform.position, source.transform.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Copy(original as GameObject, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			if (obj is GameObject)
			{
				Engine.toDestroy.Add((GameObject)obj);
			}
			else if (obj != null)
			{
				// A component is marked dead at once here, while Unity destroys it at the end of
				// the frame.
				obj.destroyed = true;
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj is GameObject)
			{
				Engine.DestroyNow((GameObject)obj);
			}
			else if (obj != null)
			{
				obj.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.keep = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal bool prefab;
		internal bool keep;
		internal List<Component> components = new List<Component>();
		private Transform ownTransform;

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.gameObject = this;
			components.Add(ownTransform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && !prefab && !IsDead && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
			{
				Engine.behaviours.Add((MonoBehaviour)(object)component);
				if (!Engine.building && activeInHierarchy)
				{
					Engine.Awake((MonoBehaviour)(object)component);
				}
			}
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return component as T;
				}
			}
			return null;
		}

		public void SetActive(bool value)
		{
			// Only the flag is stored here: Unity also runs OnEnable, OnDisable and, on first
			// activation, Awake.
			activeSelf = value;
		}

		// Calls the method of that name on every behaviour of the object; an IEnumerator one starts
		// as a coroutine
		public void SendMessage(string methodName)
		{
			Engine.Send(this, methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.Send(this, methodName, value, true);
		}

		public void BroadcastMessage(string methodName)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			Engine.Send(this, methodName, null, false);
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.BroadcastMessage(methodName);
			}
		}

		public void SendMessageUpwards(string methodName)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Engine.Send(t.gameObject, methodName, null, false);
			}
		}

		public void SendMessageUpwards(string methodName, object value)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Engine.Send(t.gameObject, methodName, value, true);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(go => go.activeInHierarchy && go.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.Find(go => go.activeInHierarchy && go.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;
		internal bool started;

		internal override bool IsDead { get { return destroyed || gameObject.IsDead; } }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}

		public void BroadcastMessage(string methodName)
		{
			gameObject.BroadcastMessage(methodName);
		}

		public void SendMessageUpwards(string methodName)
		{
			gameObject.SendMessageUpwards(methodName);
		}
	}

	// The stand-in does not turn or scale a child's position by its parent
	public class Transform : Component
	{
		private Vector3 local;
		private Vector3 scale = new Vector3(1, 1, 1);
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Quaternion rotation { get; set; }

		public Vector3 localPosition
		{
			get { return local; }
			set { local = value; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? local : parentTransform.position + local; }
			set { local = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 localEulerAngles
		{
			// Gives the same angles as eulerAngles with no regard to the parent, while Unity gives
			// them relative to the parent.
			get { return eulerAngles; }
		}

		public Vector3 localScale
		{
			get { return scale; }
			set { scale = value; }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = parentTransform == null ? new Vector3(1, 1, 1) : parentTransform.lossyScale;
				return new Vector3(s.x * scale.x, s.y * scale.y, s.z * scale.z);
			}
		}

		// The y axis turned by the z angle
		public Vector3 up
		{
			get
			{
				double angle = rotation.eulerAngles.z * Math.PI / 180.0;
				return new Vector3((float)-Math.Sin(angle), (float)Math.Cos(angle), 0);
			}
		}

		// Setting it keeps the world position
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
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: setting it runs no OnEnable or OnDisable, unlike Unity's property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double wakeTime;
		internal int frame;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is dropped, so AddComponent adds nothing more, while Unity also adds the
		/// required component.
		/// </summary>
		public RequireComponent(Type type)
		{
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}
}
