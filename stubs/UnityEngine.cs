// Stand-in for the Unity engine (UnityEngine), which no registry serves: a plain scene of GameObjects
// whose components get their messages by name, frames stepped by the host (Engine.Step), coroutines
// waiting in scaled time, and only the members that the game's scripts call. No physics simulation and
// no rendering: wheels, bodies and materials are plain data that the host or a test sets.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public string name;
		public string tag = "Untagged";
		public bool active = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
			transform = AddComponent<Transform>();
		}

		/// <summary>The component's gameObject is set once its constructor has run, as in Unity.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

		/// <summary>Calls the public method of that name on each component; an inactive object gets nothing.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!active) return;
			foreach (Component c in components.ToArray())
			{
				var method = c.GetType().GetMethod(methodName);
				method?.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		public static GameObject Find(string name) => scene.Find(g => g.active && g.name == name);

		public static GameObject FindGameObjectWithTag(string tag) => scene.Find(g => g.active && g.tag == tag);
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		internal bool started;

		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));
		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine_Auto(IEnumerator routine) => Engine.Resume(routine);
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public Transform root => parent == null ? this : parent.root;

		/// <summary>Translation only: the parent's position plus the local one.</summary>
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Vector3 up => new Vector3(0, 1, 0);

		public void Rotate(float x, float y, float z) => localEulerAngles += new Vector3(x, y, z);

		public Vector3 InverseTransformPoint(Vector3 point) => point - position;

		/// <summary>The object's own component first, then its children's.</summary>
		public Component[] GetComponentsInChildren(Type type)
		{
			var found = new List<Component>();
			Component own = GetComponent(type);
			if (own != null) found.Add(own);
			foreach (Transform child in children) found.AddRange(child.GetComponentsInChildren(type));
			return found.ToArray();
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public struct WheelFrictionCurve
	{
		public float extremumValue;
		public float stiffness;
	}

	public class Collider : Component { }

	public class WheelCollider : Collider
	{
		public float radius;
		public float suspensionDistance;
		public float rpm;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public WheelFrictionCurve forwardFriction;
		public WheelFrictionCurve sidewaysFriction;
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
		public Vector3 velocity;
	}

	public class AudioSource : Component
	{
		public float pitch = 1;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Material { }

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time;
		public static float realtimeSinceStartup;
	}

	public static class Mathf
	{
		public static float Round(float f) => (float)Math.Round(f);

		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}

	/// <summary>The stand-in world has one collider: the ground plane y = 0.</summary>
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			float along = -origin.y / direction.y;
			hit = new RaycastHit { point = origin + direction * along };
			return along >= 0 && along * direction.magnitude <= distance;
		}
	}

	/// <summary>Set by the host or a test, as the device would.</summary>
	public static class Input
	{
		public static int touchCount;
		public static Vector3 acceleration;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static int loadedLevel;

		/// <summary>The host's part: builds the objects of level i, as a scene file would.</summary>
		public static Action<int> buildLevel;

		public static void LoadLevel(int index)
		{
			GameObject.scene.Clear();
			Engine.coroutines.Clear();
			loadedLevel = index;
			buildLevel?.Invoke(index);
		}
	}

	/// <summary>The host's side of the engine: stepping frames and starting afresh.</summary>
	public static class Engine
	{
		internal static List<(IEnumerator routine, float until)> coroutines = new List<(IEnumerator, float)>();

		/// <summary>Runs a coroutine up to its next WaitForSeconds, which it then waits out in scaled time.</summary>
		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		/// <summary>
		/// One frame of that many real seconds: Start once, then FixedUpdate (none while time is paused),
		/// Update and the coroutines that are due.
		/// </summary>
		public static void Step(float seconds)
		{
			Time.realtimeSinceStartup += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (GameObject g in GameObject.scene.ToArray())
				foreach (Component c in g.components.ToArray())
					if (g.active && !c.started)
					{
						c.started = true;
						c.GetType().GetMethod("Start")?.Invoke(c, null);
					}
			foreach (string message in Time.timeScale == 0 ? new[] { "Update" } : new[] { "FixedUpdate", "Update" })
				foreach (GameObject g in GameObject.scene.ToArray()) g.SendMessage(message);
			foreach (var waiting in coroutines.ToArray())
				if (Time.time >= waiting.until && coroutines.Remove(waiting)) Resume(waiting.routine);
		}

		public static void Reset()
		{
			GameObject.scene.Clear();
			coroutines.Clear();
			PlayerPrefs.ints.Clear();
			Time.timeScale = 1;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Input.touchCount = 0;
			Input.acceleration = default;
			Application.loadedLevel = 0;
			Application.buildLevel = null;
		}
	}
}
