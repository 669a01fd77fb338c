// Stand-in for the Unity engine (UnityEngine), which can't be had here: time, input, the camera,
// the console, files, plain 2D physics, audio, animators and line renderers, only as far as the
// game's scripts use them. Nothing is drawn or heard: playing a sound prints its name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Scaled time, advanced by Engine.Step.</summary>
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	/// <summary>Set by the host: the mouse in screen units (world units here) and the tilt.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
	}

	/// <summary>Maps the screen to the world 1:1.</summary>
	public class Camera
	{
		public static Camera main = new Camera();

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Application
	{
		/// <summary>A folder under the user's local data; a test may point it elsewhere.</summary>
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "tower-defence");

		public static void OpenURL(string url)
		{
			Debug.Log("Open URL: " + url);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	/// <summary>Reads Resources/NAME.* copied beside the build.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.GetFiles(folder, path + ".*").FirstOrDefault();
			if (file == null || typeof(T) != typeof(TextAsset))
			{
				return null;
			}
			return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
		}
	}

	public class GUIStyle
	{
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>Non-kinematic bodies fall with gravity and move by their velocity.</summary>
		internal static void Step(float deltaTime)
		{
			foreach (Rigidbody2D body in Engine.Bodies())
			{
				if (!body.isKinematic)
				{
					body.velocity += (Vector2)gravity * deltaTime;
					body.transform.position += (Vector3)(body.velocity * deltaTime);
					body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity * deltaTime, Vector3.forward) * body.transform.rotation;
				}
			}
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float angularVelocity;

		/// <summary>A force over one 0.02 s physics step on a body of mass 1.</summary>
		public void AddForce(Vector2 force)
		{
			velocity += force * 0.02f;
		}

		public void AddTorque(float torque)
		{
			angularVelocity += torque * 0.02f * Mathf.Rad2Deg;
		}
	}

	/// <summary>A box of the stand-in's own size, scaled by the object's localScale, at its position.</summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 size = Vector2.one;

		private Vector2 HalfExtents
		{
			get { return new Vector2(Math.Abs(size.x * transform.localScale.x), Math.Abs(size.y * transform.localScale.y)) / 2; }
		}

		internal bool Overlaps(Collider2D other)
		{
			Vector3 d = transform.position - other.transform.position;
			Vector2 e = HalfExtents + other.HalfExtents;
			return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y;
		}

		internal bool Contains(Vector3 point)
		{
			Vector3 d = point - transform.position;
			return Math.Abs(d.x) <= HalfExtents.x && Math.Abs(d.y) <= HalfExtents.y;
		}
	}

	public class Collision2D
	{
		public Collider2D collider;

		public Collision2D(Collider2D collider)
		{
			this.collider = collider;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>Plays for its clip's length; playing prints the source's name.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		private float playingUntil = -1f;

		public bool isPlaying
		{
			get { return Time.time < playingUntil; }
		}

		public void Play()
		{
			playingUntil = Time.time + (clip != null ? clip.length : 0f);
			Debug.Log("Play " + name);
		}

		public void Stop()
		{
			if (isPlaying)
			{
				Debug.Log("Stop " + name);
			}
			playingUntil = -1f;
		}
	}

	public struct AnimatorStateInfo
	{
		private readonly string state;

		public AnimatorStateInfo(string state)
		{
			this.state = state;
		}

		public bool IsName(string name)
		{
			return state == name;
		}
	}

	/// <summary>A trigger moves straight to the state of the same name.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		private string state;

		public void SetTrigger(string name)
		{
			state = name;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(state);
		}
	}

	public class Material
	{
		public Vector2 mainTextureScale = Vector2.one;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class LineRenderer : Renderer
	{
		private Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count)
		{
			Array.Resize(ref positions, count);
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}
	}
}
