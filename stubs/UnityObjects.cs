// Stand-in for the Unity engine (UnityEngine), which can't be had here: objects, game objects,
// components, transforms and behaviours, with Unity 4's names. Not the real engine; the frame
// loop that drives them is in UnityEngineLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		internal virtual bool IsAlive
		{
			get { return !destroyed; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || !a.IsAlive;
			bool bNull = (object)b == null || !b.IsAlive;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object ? this == (Object)other : other == null && !IsAlive;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}

		/// <summary>A live copy of a game object, or of a component's object, with its children.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		/// <summary>Removes the object at the end of the frame, or after t seconds of scaled time.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.Destroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		private readonly Transform _transform;

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform.go = this;
			components.Add(_transform);
			Engine.Register(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); } }

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActive(bool value)
		{
			Engine.SetActive(this, value);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in components)
			{
				if (component is T && !component.destroyed)
				{
					return component as T;
				}
			}
			return null;
		}

		/// <summary>This object's and its active descendants' components of type T.</summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			var result = new List<T>();
			Collect(this, result);
			return result.ToArray();
		}

		private static void Collect<T>(GameObject go, List<T> result) where T : class
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in go.components)
			{
				if (component is T && !component.destroyed)
				{
					result.Add(component as T);
				}
			}
			foreach (Transform child in go.transform.children)
			{
				Collect(child.gameObject, result);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Adds the component; on an active object its Awake and OnEnable run at once.</summary>
		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.go = this;
			components.Add(component);
			Engine.Added(component);
			return component;
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.SendMessage(this, methodName, value);
		}

		public static GameObject Find(string name)
		{
			return Engine.Find(name);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public override string name
		{
			get { return go.name; }
			set { go.name = value; }
		}

		internal override bool IsAlive
		{
			get { return !destroyed && go != null && !go.destroyed; }
		}

		public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public AudioSource audio { get { return go.audio; } }
		public Renderer renderer { get { return go.renderer; } }

		public T GetComponent<T>() where T : class
		{
			return go.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			return go.GetComponentsInChildren<T>();
		}
	}

	/// <summary>
	/// Position is kept relative to the parent, so children move with it; rotation and scale are
	/// the object's own.
	/// </summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform _parent;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				if (_parent != null)
				{
					_parent.children.Remove(this);
				}
				_parent = value;
				if (_parent != null)
				{
					_parent.children.Add(this);
				}
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
	}

	/// <summary>Waits the given seconds of scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>Starts the IEnumerator method of that name; it runs until its first yield at once.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			var routine = (IEnumerator)Engine.Call(this, methodName, null, true);
			Engine.StartCoroutine(this, methodName, routine);
			return new Coroutine();
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, methodName);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, null);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.InvokeRepeating(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvoke(this, methodName);
		}
	}
}
