// Stand-in for the Unity engine, which can't be had here: only the members that the game's scripts,
// the start and the tests call, and a plain player loop (UnityEngine.SceneManagement.SceneManager).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Only a GameObject is destroyed; a component passed here stays in this stub, whereas
		/// Unity removes it.
		/// </summary>
		public static void Destroy (Object obj, float t = 0) {
			if (obj is GameObject g)
				SceneManager.StartCoroutine (g, DestroyLater (g, t));
		}
		static IEnumerator DestroyLater (GameObject g, float t) {
			yield return new WaitForSeconds (t);
			DestroyImmediate (g);
		}
		public static void DestroyImmediate (Object obj) {
			SceneManager.objects.Remove (obj as GameObject);
		}
		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		public string tag;
		public bool activeSelf = true;
		public Transform transform;
		internal bool kept;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			SceneManager.objects.Add (this);
		}
		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			foreach (var s in components.OfType<MonoBehaviour> ().ToArray ())
				received |= s.Send (methodName, value);
			if (!received)
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}
		public static GameObject Find (string name) {
			return SceneManager.objects.FirstOrDefault (g => g.activeSelf && g.name == name);
		}
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return SceneManager.objects.Where (g => g.activeSelf && g.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		// Calls a method of this script by name, private ones too; one that returns IEnumerator runs as a coroutine.
		internal bool Send (string methodName, object value = null) {
			var m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			try {
				if (m.Invoke (this, m.GetParameters ().Length == 0 ? null : new [] { value }) is IEnumerator routine)
					StartCoroutine (routine);
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException);
			}
			return true;
		}
		public void Invoke (string methodName, float time) { StartCoroutine (Repeat (methodName, time, -1)); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { StartCoroutine (Repeat (methodName, time, repeatRate)); }
		IEnumerator Repeat (string methodName, float time, float repeatRate) {
			yield return new WaitForSeconds (time);
			while (true) {
				Send (methodName);
				if (repeatRate < 0)
					yield break;
				yield return new WaitForSeconds (repeatRate);
			}
		}
		public void StartCoroutine (IEnumerator routine) { SceneManager.StartCoroutine (gameObject, routine); }
		public void StartCoroutine (string methodName) { Send (methodName); }
		public static void print (object message) { Debug.Log (message); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		// Nothing has a parent, so local and world space are the same.
		public Vector3 localPosition { get { return position; } set { position = value; } }
		/// <summary>
		/// relativeTo is ignored and the move is always added in world space, whereas Unity turns
		/// it by the transform's rotation for Space.Self.
		/// </summary>
		public void Translate (Vector3 translation, Space relativeTo) { position = position + translation; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
	}

	public enum Space { World, Self }

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Mathf {
		public static float Floor (float f) { return (float)System.Math.Floor (f); }
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Debug {
		public static void Log (object message) { System.Console.WriteLine (message); }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class SerializeField : System.Attribute {
	}

	// Kept in a text file in the folder the program runs in, as a phone keeps them between starts.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				return prefs ?? (prefs = File.Exists (file)
					? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1]))
					: new Dictionary<string, int> ());
			}
		}
		public static int GetInt (string key, int defaultValue = 0) {
			int value;
			return Prefs.TryGetValue (key, out value) ? value : defaultValue;
		}
		/// <summary>
		/// Each SetInt rewrites the whole file at once, whereas Unity writes on PlayerPrefs.Save or
		/// when the application quits.
		/// </summary>
		public static void SetInt (string key, int value) {
			Prefs [key] = value;
			File.WriteAllLines (file, Prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel (int index) { SceneManager.LoadScene (index); }
		/// <summary>
		/// The address is only printed here; Unity opens it.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public void Play () { Debug.Log (gameObject.name + " plays " + clip.name); }
	}

	public class Animation : Component {
		public void Play (string animation) { Debug.Log (gameObject.name + " animates " + animation); }
	}

	public class Collider : Component {
	}

	public class ControllerColliderHit {
		public Collider collider;
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}
}

namespace UnityEngine.SceneManagement {

	// The player loop: scenes by build index, frames of a fixed step, and the coroutines that carry
	// Invoke, InvokeRepeating and a delayed Destroy.
	public static class SceneManager {
		const float step = 0.02f;
		public static readonly List<System.Action> scenes = new List<System.Action> ();
		public static readonly List<GameObject> objects = new List<GameObject> ();
		static List<Routine> routines = new List<Routine> ();
		static float time;
		static int frame;

		class Routine {
			public GameObject owner;
			public IEnumerator it;
			public float at;
			public int frame;
		}

		/// <summary>
		/// The old objects go and the new scene is built during this call, whereas Unity completes
		/// LoadScene in the next frame.
		/// </summary>
		public static void LoadScene (int sceneBuildIndex) {
			objects.RemoveAll (g => !g.kept);
			Application.loadedLevel = sceneBuildIndex;
			scenes [sceneBuildIndex] ();
		}

		internal static void StartCoroutine (GameObject owner, IEnumerator it) {
			var r = new Routine { owner = owner, it = it };
			routines.Add (r);
			Resume (r);
		}
		static void Resume (Routine r) {
			if (!r.it.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			var wait = r.it.Current as WaitForSeconds;
			r.at = time + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
		}

		static IEnumerable<MonoBehaviour> Scripts () {
			return objects.ToArray ().SelectMany (g => g.components.OfType<MonoBehaviour> ().ToArray ())
				.Where (s => s.gameObject.activeSelf && objects.Contains (s.gameObject));
		}

		// One frame: Awake, then Start, of the scripts that have not had them, then Update, then the
		// coroutines that are due. Scaled time stands still at timeScale 0.
		public static void Frame () {
			frame++;
			// Every frame advances a fixed 0.02 s times timeScale, whereas Unity's deltaTime is
			// the measured length of the frame.
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			foreach (var s in Scripts ().Where (s => !s.awoken)) {
				s.awoken = true;
				s.Send ("Awake");
			}
			foreach (var s in Scripts ().Where (s => s.awoken && !s.started)) {
				s.started = true;
				s.Send ("Start");
			}
			foreach (var s in Scripts ().Where (s => s.started))
				s.Send ("Update");
			routines.RemoveAll (r => !objects.Contains (r.owner));
			foreach (var r in routines.ToArray ())
				if (r.frame < frame && r.at <= time && objects.Contains (r.owner))
					Resume (r);
		}

		public static void Run (float seconds) {
			for (int i = 0; i < System.Math.Round (seconds / step); i++)
				Frame ();
		}
	}
}
