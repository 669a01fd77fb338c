// Stand-in for the Unity engine (UnityEngine), which can't be had here: the player loop. It loads
// a scene built in code, sends Unity's messages by name, runs coroutines and invokes on scaled
// time, moves 2D bodies, reports overlaps and mouse presses, and destroys objects. Engine is the
// stand-in's own class, called by the host; it is not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// Engine keeps all objects, behaviours, coroutines, invokes and pending destroys in static
	/// lists, so that state lasts until Unload clears it. Messages go by name through Call, which
	/// finds methods by reflection and caches them per type and name. The loading flag holds back
	/// Awake and OnEnable while LoadScene or Instantiate builds objects, and Live drops destroyed
	/// behaviours before each pass over them.
	/// </summary>
	public static class Engine
	{
		private class Routine
		{
			public MonoBehaviour Owner;
			public string Name;
			public IEnumerator Body;
			public int ResumeFrame;
			public float ResumeTime;
		}

		private class Invocation
		{
			public MonoBehaviour Owner;
			public string Name;
			public float Next;
			public float Rate;
		}

		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<Invocation> invocations = new List<Invocation>();
		private static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		private static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
		private static readonly List<GameObject> pressed = new List<GameObject>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static bool loading;
		private static int frame;

		#region Scene
		/// <summary>
		/// Builds a scene: objects made in build get no messages until it returns, as a scene file
		/// is read whole before Unity wakes it. Then every active behaviour gets Awake, then OnEnable.
		/// Objects under an inactive parent (prefabs) stay asleep.
		/// </summary>
		public static void LoadScene(Action build)
		{
			loading = true;
			try
			{
				build();
			}
			finally
			{
				loading = false;
			}
			List<MonoBehaviour> woken = behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList();
			// All Awake calls finish here before any OnEnable runs, while Unity calls each
			// script's OnEnable right after that script's Awake.
			foreach (MonoBehaviour behaviour in woken)
			{
				Awake(behaviour);
			}
			foreach (MonoBehaviour behaviour in woken)
			{
				Enable(behaviour);
			}
		}

		/// <summary>Destroys every object, with OnDestroy, and resets time and input.</summary>
		public static void Unload()
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
			{
				DestroyNow(go);
			}
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			invocations.Clear();
			pendingDestroys.Clear();
			overlaps.Clear();
			pressed.Clear();
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.mousePosition = Vector3.zero;
			Input.acceleration = Vector3.zero;
		}

		/// <summary>The application quits: OnApplicationPause(true), then OnApplicationQuit.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour behaviour in Live())
			{
				Call(behaviour, "OnApplicationPause", true, false);
			}
			foreach (MonoBehaviour behaviour in Live())
			{
				Call(behaviour, "OnApplicationQuit", null, false);
			}
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static void Added(Component component)
		{
			var behaviour = component as MonoBehaviour;
			if (behaviour == null)
			{
				return;
			}
			behaviours.Add(behaviour);
			if (!loading && component.gameObject.activeInHierarchy)
			{
				Awake(behaviour);
				Enable(behaviour);
			}
		}

		internal static GameObject Find(string name)
		{
			return objects.FirstOrDefault(o => o.IsAlive && o.name == name && o.activeInHierarchy);
		}
		#endregion

		#region Frame
		/// <summary>
		/// One frame of deltaTime seconds (scaled by Time.timeScale): Start, Update, invokes,
		/// coroutines, physics and overlaps, then the destroys that are due.
		/// </summary>
		public static void Step(float deltaTime)
		{
			frame++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (MonoBehaviour behaviour in Live())
			{
				if (!behaviour.started && behaviour.IsAlive && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.started = true;
					Call(behaviour, "Start", null, false);
				}
			}
			foreach (MonoBehaviour behaviour in Live())
			{
				if (behaviour.started && behaviour.IsAlive && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				{
					Call(behaviour, "Update", null, false);
				}
			}
			RunInvocations();
			RunRoutines();
			// Physics and the overlap messages come after Update here, while Unity steps physics
			// in fixed steps before Update.
			Physics.Step(Time.deltaTime);
			ReportOverlaps();
			RunDestroys();
		}

		private static List<MonoBehaviour> Live()
		{
			behaviours.RemoveAll(b => !b.IsAlive);
			return behaviours.ToList();
		}
		#endregion

		#region Messages
		/// <summary>
		/// Calls the method of that name, public or not, declared nearest the behaviour's own type.
		/// A one-parameter method gets the argument; a missing one returns null. An exception in it
		/// propagates.
		/// </summary>
		internal static object Call(MonoBehaviour behaviour, string name, object argument, bool required)
		{
			MethodInfo method = Find(behaviour.GetType(), name);
			if (method == null)
			{
				if (required)
				{
					throw new MissingMethodException(behaviour.GetType().Name, name);
				}
				return null;
			}
			// An exception in a message escapes to the host and stops the step, while Unity logs
			// it and goes on with the frame.
			try
			{
				return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		private static MethodInfo Find(Type type, string name)
		{
			MethodInfo method;
			if (!methods.TryGetValue((type, name), out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				methods[(type, name)] = method;
			}
			return method;
		}

		/// <summary>Sends the message to every behaviour of the object; no receiver is logged as an error.</summary>
		internal static void SendMessage(GameObject go, string name, object argument)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (behaviour.IsAlive && Find(behaviour.GetType(), name) != null)
				{
					received = true;
					Call(behaviour, name, argument, false);
				}
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}

		private static void Broadcast(GameObject go, string name, object argument)
		{
			foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (behaviour.IsAlive)
				{
					Call(behaviour, name, argument, false);
				}
			}
		}

		private static void Awake(MonoBehaviour behaviour)
		{
			behaviour.awoken = true;
			Call(behaviour, "Awake", null, false);
		}

		private static void Enable(MonoBehaviour behaviour)
		{
			if (behaviour.IsAlive && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
			{
				Call(behaviour, "OnEnable", null, false);
			}
		}
		#endregion

		#region Activation
		/// <summary>
		/// Objects that become active in the hierarchy get Awake (the first time) and OnEnable;
		/// those that become inactive get OnDisable, and their coroutines end.
		/// </summary>
		internal static void SetActive(GameObject go, bool value)
		{
			if (go.active == value)
			{
				return;
			}
			var subtree = new List<GameObject>();
			Subtree(go, subtree);
			List<bool> before = subtree.Select(o => o.activeInHierarchy).ToList();
			go.active = value;
			if (loading)
			{
				return;
			}
			for (int i = 0; i < subtree.Count; i++)
			{
				GameObject o = subtree[i];
				if (o.activeInHierarchy == before[i] || !o.IsAlive)
				{
					continue;
				}
				foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToList())
				{
					if (o.activeInHierarchy)
					{
						if (!behaviour.awoken)
						{
							Awake(behaviour);
						}
						Enable(behaviour);
					}
					else if (behaviour.awoken)
					{
						routines.RemoveAll(r => r.Owner == (object)behaviour);
						if (behaviour.enabled)
						{
							Call(behaviour, "OnDisable", null, false);
						}
					}
				}
			}
		}

		private static void Subtree(GameObject go, List<GameObject> result)
		{
			result.Add(go);
			foreach (Transform child in go.transform.children.ToList())
			{
				Subtree(child.gameObject, result);
			}
		}
		#endregion

		#region Instantiate and Destroy
		/// <summary>
		/// Copies the object's tree with its components' fields. Fields that point into the
		/// original's tree, in lists and arrays too, point into the copy's. The copy is a root
		/// named with "(Clone)", and its components get Awake at once.
		/// </summary>
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool wasLoading = loading;
			loading = true;
			GameObject copy;
			try
			{
				copy = Clone(source, null, map);
				foreach (KeyValuePair<object, object> pair in map.ToList())
				{
					if (pair.Key is Component && !(pair.Key is Transform))
					{
						CopyFields(pair.Key, pair.Value, map);
					}
				}
			}
			finally
			{
				loading = wasLoading;
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!loading)
			{
				var subtree = new List<GameObject>();
				Subtree(copy, subtree);
				foreach (GameObject o in subtree.Where(o => o.activeInHierarchy))
				{
					foreach (MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToList())
					{
						Awake(behaviour);
						Enable(behaviour);
					}
				}
			}
			return (Object)map[original];
		}

		private static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(source.name);
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components)
			{
				if (!(component is Transform) && !component.destroyed)
				{
					map[component] = copy.AddComponent(component.GetType());
				}
			}
			foreach (Transform child in source.transform.children)
			{
				Clone(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		private static void CopyFields(object source, object copy, Dictionary<object, object> map)
		{
			if (source is Behaviour)
			{
				((Behaviour)copy).enabled = ((Behaviour)source).enabled;
			}
			// Every field is copied, private ones without SerializeField too, while Unity's
			// Instantiate copies only serialized fields.
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!typeof(Delegate).IsAssignableFrom(field.FieldType))
					{
						field.SetValue(copy, Remap(field.GetValue(source), map));
					}
				}
			}
		}

		private static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value == null)
			{
				return null;
			}
			if (map.TryGetValue(value, out mapped))
			{
				return mapped;
			}
			var array = value as Array;
			if (array != null)
			{
				Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					result.SetValue(Remap(array.GetValue(i), map), i);
				}
				return result;
			}
			var list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				var result = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					result.Add(Remap(item, map));
				}
				return result;
			}
			return value;
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null)
			{
				return;
			}
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		private static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> pending in pendingDestroys.ToList())
			{
				if (pending.Value <= Time.time)
				{
					pendingDestroys.Remove(pending);
					if (pending.Key is GameObject)
					{
						DestroyNow((GameObject)pending.Key);
					}
					else if (pending.Key.IsAlive)
					{
						DestroyComponent((Component)pending.Key);
					}
				}
			}
		}

		private static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			var subtree = new List<GameObject>();
			Subtree(go, subtree);
			foreach (GameObject o in subtree)
			{
				foreach (Component component in o.components.ToList())
				{
					DestroyComponent(component);
				}
				o.destroyed = true;
			}
			go.transform.parent = null;
			pressed.Remove(go);
			objects.RemoveAll(o => o.destroyed);
		}

		private static void DestroyComponent(Component component)
		{
			var behaviour = component as MonoBehaviour;
			if (behaviour != null && behaviour.awoken)
			{
				if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				{
					Call(behaviour, "OnDisable", null, false);
				}
				Call(behaviour, "OnDestroy", null, false);
			}
			component.destroyed = true;
			routines.RemoveAll(r => r.Owner == (object)component);
			invocations.RemoveAll(r => r.Owner == (object)component);
		}
		#endregion

		#region Coroutines and invokes
		internal static void StartCoroutine(MonoBehaviour owner, string name, IEnumerator body)
		{
			var routine = new Routine { Owner = owner, Name = name, Body = body };
			routines.Add(routine);
			Advance(routine);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			routines.RemoveAll(r => r.Owner == (object)owner && (name == null || r.Name == name));
		}

		/// <summary>yield null waits one frame; WaitForSeconds waits scaled seconds.</summary>
		private static void Advance(Routine routine)
		{
			if (!routine.Body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			// Any yielded value other than WaitForSeconds waits one frame here, a yielded
			// Coroutine included, while Unity waits for that coroutine to finish.
			var wait = routine.Body.Current as WaitForSeconds;
			routine.ResumeFrame = frame + 1;
			routine.ResumeTime = wait != null ? Time.time + wait.seconds : 0;
		}

		private static void RunRoutines()
		{
			foreach (Routine routine in routines.ToList())
			{
				if (routines.Contains(routine) && routine.Owner.IsAlive && frame >= routine.ResumeFrame && Time.time >= routine.ResumeTime)
				{
					Advance(routine);
				}
			}
		}

		internal static void InvokeRepeating(MonoBehaviour owner, string name, float delay, float rate)
		{
			invocations.Add(new Invocation { Owner = owner, Name = name, Next = Time.time + delay, Rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			invocations.RemoveAll(i => i.Owner == (object)owner && i.Name == name);
		}

		private static void RunInvocations()
		{
			foreach (Invocation invocation in invocations.ToList())
			{
				if (invocations.Contains(invocation) && invocation.Owner.IsAlive && invocation.Owner.gameObject.activeInHierarchy && Time.time >= invocation.Next)
				{
					invocation.Next += invocation.Rate;
					// A missing method throws MissingMethodException here, while Unity logs an
					// error and carries on.
					Call(invocation.Owner, invocation.Name, null, true);
				}
			}
		}
		#endregion

		#region Overlaps and the mouse
		private static List<Collider2D> Colliders()
		{
			return objects.Where(o => o.IsAlive && o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<Collider2D>())
				.Where(c => c.IsAlive && c.enabled).ToList();
		}

		/// <summary>
		/// Two colliders that begin to overlap: both objects get OnTriggerEnter2D(other) if either is
		/// a trigger, else OnCollisionEnter2D.
		/// </summary>
		private static void ReportOverlaps()
		{
			// Any two overlapping boxes report, with or without a Rigidbody2D, and only Enter
			// messages are sent; Unity needs a Rigidbody2D on one of them and also sends Stay and
			// Exit messages.
			List<Collider2D> colliders = Colliders();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i];
					Collider2D b = colliders[j];
					if (a.gameObject == b.gameObject || !a.Overlaps(b))
					{
						continue;
					}
					now.Add((a, b));
					if (overlaps.Contains((a, b)))
					{
						continue;
					}
					if (a.isTrigger || b.isTrigger)
					{
						Broadcast(a.gameObject, "OnTriggerEnter2D", b);
						Broadcast(b.gameObject, "OnTriggerEnter2D", a);
					}
					else
					{
						Broadcast(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
						Broadcast(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
					}
				}
			}
			overlaps = now;
		}

		/// <summary>A press at Input.mousePosition: every object whose collider holds it gets OnMouseDown.</summary>
		public static void MouseDown()
		{
			// Every collider holding the point gets the press here, while Unity sends OnMouseDown
			// only to the nearest collider hit.
			foreach (Collider2D collider in Colliders())
			{
				if (collider.Contains(Camera.main.ScreenToWorldPoint(Input.mousePosition)))
				{
					pressed.Add(collider.gameObject);
					Broadcast(collider.gameObject, "OnMouseDown", null);
				}
			}
		}

		/// <summary>The release: the objects pressed get OnMouseUp.</summary>
		public static void MouseUp()
		{
			foreach (GameObject go in pressed.ToList())
			{
				if (go.IsAlive)
				{
					Broadcast(go, "OnMouseUp", null);
				}
			}
			pressed.Clear();
		}

		internal static IEnumerable<Rigidbody2D> Bodies()
		{
			return objects.Where(o => o.IsAlive && o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<Rigidbody2D>()).Where(b => b.IsAlive).ToList();
		}
		#endregion
	}
}
