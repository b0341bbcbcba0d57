// Stand-in for the Unity engine (UnityEngine), not the engine: no renderer, no physics solver, no
// sound output. It keeps the state the game's scripts read and write and runs them as Unity does;
// Engine, at the end, is the host side that a scene list, a scene builder and the input drive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (Dot (this, this)); } }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
	}

	// Holds the Euler angles it was made from.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion (); } }
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3 (x, y, z) }; }
	}

	// Translation and scale only.
	public struct Matrix4x4
	{
		public Vector3 t, s;
		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { t = pos, s = s }; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector3 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI, Rad2Deg = 180 / PI;
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Clamp (float v, float min, float max) { return Math.Max (min, Math.Min (max, v)); }
		public static float Repeat (float t, float length) { return t - (float)Math.Floor (t / length) * length; }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static float DeltaAngle (float a, float b) { return Repeat (b - a + 180, 360) - 180; }
		public static float MoveTowards (float a, float b, float d) { return Math.Abs (b - a) <= d ? b : a + Math.Sign (b - a) * d; }
	}

	public class GameObject
	{
		public string name;
		public Transform transform;
		public List<Component> components = new List<Component> ();
		bool self = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = (Transform)AddComponent (typeof(Transform));
			Engine.objects.Add (this);
		}
		public GameObject gameObject { get { return this; } }
		public bool active { get { return self; } set { self = value; } }
		public void SetActive (bool value) { self = value; }
		// Active and under active parents, as Unity's activeInHierarchy.
		public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }
		public Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }
		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof(T)); }
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy); }
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void Invoke (string methodName, float time) { Engine.invokes.Add (Tuple.Create (this, methodName, Time.time + time)); }
		public static void print (object message) { Debug.Log (message); }
	}

	public class Transform : Component
	{
		/// <summary>
		/// Here up is a plain field, so setting it leaves localRotation unchanged; in Unity it
		/// comes from the rotation, and setting it rotates the transform.
		/// </summary>
		public Vector3 localPosition, up = Vector3.up;
		public Quaternion localRotation;
		public Transform parent;
		public Vector3 position
		{
			// This adds parent positions only, unlike Unity, which also applies the parents'
			// rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, centerOfMass;
	}

	public struct JointSpring { public float spring, damper; }
	public struct WheelFrictionCurve { public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness; }
	public struct WheelHit { public Vector3 point; }

	// Its rpm is set from outside, as the physics would; it finds no ground.
	public class WheelCollider : Component
	{
		public float motorTorque, brakeTorque, steerAngle, rpm, radius, suspensionDistance, mass;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;
		public bool GetGroundHit (out WheelHit hit) { hit = new WheelHit (); return false; }
	}

	public class AudioClip { }

	public class AudioSource : Component
	{
		public float pitch = 1;
		public bool isPlaying;
		public AudioClip lastOneShot;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		/// <summary>
		/// PlayOneShot only records the clip and plays nothing, unlike Unity, which plays the clip
		/// on this source.
		/// </summary>
		public void PlayOneShot (AudioClip clip) { lastOneShot = clip; }
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	public class Texture2D
	{
		public Texture2D (int width, int height) { }
	}

	public class GUIStyleState { public Texture2D background; }
	public class GUIStyle { public GUIStyleState normal = new GUIStyleState (); }

	public static class GUI
	{
		public static Matrix4x4 matrix;
		// True in the frame of a touch inside the Rect as the matrix places it (GUI y from the top).
		public static bool Button (Rect rect, string text, GUIStyle style)
		{
			// This draws nothing and ignores text and style, unlike Unity, which draws the button.
			Vector3 p = Input.mousePosition;
			p = new Vector3 ((p.x - matrix.t.x) / matrix.s.x, (Screen.height - p.y - matrix.t.y) / matrix.s.y, 0);
			return Input.GetMouseButtonDown (0) && rect.Contains (p);
		}
	}

	public class Collision { public GameObject gameObject; }

	public static class Debug
	{
		public static void Log (object message) { Console.Error.WriteLine (message); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 960 by 640, unlike Unity, which reports the real display.
		/// </summary>
		public static int width = 960, height = 640, sleepTimeout;
	}

	public static class Time
	{
		public static float timeScale = 1, time, deltaTime, timeSinceLevelLoad, fixedDeltaTime = 0.02f;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object> ();
		public static void SetInt (string key, int value) { values[key] = value; }
		public static int GetInt (string key) { object v; return values.TryGetValue (key, out v) && v is int ? (int)v : 0; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static string GetString (string key) { object v; return values.TryGetValue (key, out v) ? v as string ?? "" : ""; }
		/// <summary>
		/// Save does nothing here, unlike Unity, which writes the preferences to storage.
		/// </summary>
		public static void Save () { }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode> ();
		internal static bool held, pressed;
		public static Vector3 mousePosition;
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
		/// <summary>
		/// The button number is ignored, so every button reads as the one touch, unlike Unity,
		/// which tracks each mouse button separately.
		/// </summary>
		public static bool GetMouseButton (int button) { return held; }
		public static bool GetMouseButtonDown (int button) { return pressed; }
	}

	public static class Application
	{
		public static int loadedLevel = -1;
		public static string loadedLevelName, openedURL;
		public static bool quit;
		internal static int pending = -1;
		// Takes effect at the start of the next frame; names match case-insensitively.
		public static void LoadLevel (string name) { LoadLevel (Array.FindIndex (Engine.scenes, s => s.Equals (name, StringComparison.OrdinalIgnoreCase))); }
		public static void LoadLevel (int index) { pending = index; }
		public static void OpenURL (string url) { openedURL = url; Debug.Log ("OpenURL " + url); }
		/// <summary>
		/// Only the flag is set and the program goes on, unlike a built Unity player, which shuts
		/// down; Example's loop stops on the flag.
		/// </summary>
		public static void Quit () { quit = true; Debug.Log ("Quit"); }
	}

	// The host side: what Unity's player does around the scripts.
	public static class Engine
	{
		public static string[] scenes;
		public static Action<string> build;
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>> ();
		static float levelStart;

		// A fresh player: no objects, default time, sound and input, empty PlayerPrefs; loads scene 0.
		public static void Start (string[] sceneList, Action<string> builder)
		{
			scenes = sceneList;
			build = builder;
			objects.Clear ();
			invokes.Clear ();
			PlayerPrefs.values.Clear ();
			Time.timeScale = 1;
			Time.time = levelStart = 0;
			AudioListener.pause = false;
			AudioListener.volume = 1;
			Application.quit = false;
			Application.openedURL = null;
			Release ();
			Application.LoadLevel (0);
			Frame ();
		}

		static void Call (object target, string method, params object[] args)
		{
			MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (target, args);
		}

		static MonoBehaviour[] Scripts ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();
		}

		// One 0.02 s frame in Unity's order.
		public static void Frame ()
		{
			if (Application.pending >= 0) {
				Application.loadedLevel = Application.pending;
				Application.loadedLevelName = scenes[Application.pending];
				Application.pending = -1;
				objects.Clear ();
				invokes.Clear ();
				levelStart = Time.time;
				build (Application.loadedLevelName);
			}
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad = Time.time - levelStart;
			foreach (MonoBehaviour b in Scripts ().Where (b => !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			if (Time.timeScale > 0) {
				foreach (MonoBehaviour b in Scripts ())
					Call (b, "FixedUpdate");
				foreach (Rigidbody r in objects.Select (o => o.GetComponent<Rigidbody> ()).Where (r => r != null))
					r.transform.position += r.velocity * Time.fixedDeltaTime;
			}
			foreach (MonoBehaviour b in Scripts ())
				Call (b, "Update");
			foreach (var i in invokes.Where (i => i.Item3 <= Time.time).ToArray ()) {
				invokes.Remove (i);
				Call (i.Item1, i.Item2);
			}
			foreach (MonoBehaviour b in Scripts ())
				Call (b, "OnGUI");
			Input.down.Clear ();
			Input.pressed = false;
		}

		public static void Press (KeyCode key) { Input.down.Add (key); }

		// A touch goes down at, or moves while down to, a screen point (y from the bottom).
		public static void Touch (float x, float y)
		{
			Input.pressed = !Input.held;
			Input.held = true;
			Input.mousePosition = new Vector3 (x, y, 0);
		}

		public static void Release () { Input.held = Input.pressed = false; }

		public static void Collide (GameObject a, GameObject b)
		{
			foreach (MonoBehaviour s in a.components.OfType<MonoBehaviour> ())
				Call (s, "OnCollisionEnter", new Collision { gameObject = b });
			foreach (MonoBehaviour s in b.components.OfType<MonoBehaviour> ())
				Call (s, "OnCollisionEnter", new Collision { gameObject = a });
		}
	}
}
