// Stand-in for the Unity engine: only what the scripts call, in memory, with no rendering,
// physics or sound. Engine is the host's hook for starting and stepping scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new ();
		internal static List<(float time, Component target, string method)> invokes = new ();

		public static void Start () {
			Send ("Awake");
			Send ("Start");
		}

		// One frame of the given seconds, scaled by Time.timeScale.
		public static void Step (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Send ("Update");
			foreach (var i in invokes.Where (i => i.time <= Time.time).ToArray ()) {
				if (invokes.Remove (i)) {
					Call (i.target, i.method);
				}
			}
		}

		static void Send (string method) {
			foreach (var g in objects.Where (g => g.activeSelf).ToArray ()) {
				g.SendMessage (method);
			}
		}

		internal static void Call (Component c, string method, params object[] args) {
			c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (c, args);
		}
	}

	public class GameObject {
		public string name, tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		readonly List<Component> components = new ();

		public GameObject (string name, params Type[] types) {
			this.name = name;
			Engine.objects.Add (this);
			transform = (Transform)AddComponent (typeof (Transform));
			foreach (var t in types) {
				AddComponent (t);
			}
		}

		public Component AddComponent (Type t) {
			var c = (Component)Activator.CreateInstance (t);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public void SetActive (bool value) => activeSelf = value;

		public void SendMessage (string method, params object[] args) {
			foreach (var c in components.ToArray ()) {
				Engine.Call (c, method, args);
			}
		}

		/// <summary>
		/// A tag no object has gives an empty array here, while Unity throws for a tag not defined
		/// in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) =>
			Engine.objects.Where (g => g.activeSelf && g.tag == tag).ToArray ();
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		public T GetComponentInChildren<T> () {
			var c = GetComponent<T> ();
			foreach (var child in transform.children) {
				c ??= child.GetComponentInChildren<T> ();
			}
			return c;
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new ();
		/// <summary>
		/// Unlike Unity, the transform is added to the new parent without leaving its old parent's
		/// children.
		/// </summary>
		public void SetParent (Transform parent) => parent.children.Add (this);
		public Transform FindChild (string name) => children.Find (c => c.gameObject.name == name);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string method, float time) => Engine.invokes.Add ((Time.time + time, this, method));
	}

	public class Collider : Behaviour {}
	public class BoxCollider : Collider {}
	public class MeshRenderer : Behaviour {}

	public class AudioSource : Behaviour {
		public int plays;
		public void Play () => plays++;
	}

	public class Animator : Behaviour {
		public string state;
		public void Play (string name) => state = name;
	}

	public static class Application {
		public static int loadedLevel;
		// What was last loaded, opened or quit.
		public static string requested, openedURL;
		public static bool quit;

		public static void LoadLevel (int index) {
			loadedLevel = index;
			LoadLevel (index.ToString ());
		}

		/// <summary>
		/// Empties the scene and pending Invokes at once and creates nothing, whereas Unity
		/// replaces the scene with the loaded one's objects.
		/// </summary>
		public static void LoadLevel (string name) {
			Engine.objects.Clear ();
			Engine.invokes.Clear ();
			requested = name;
			Console.WriteLine ("[load level " + name + "]");
		}

		public static void Quit () {
			quit = true;
			Console.WriteLine ("[quit]");
		}

		public static void OpenURL (string url) {
			openedURL = url;
			Console.WriteLine ("[open " + url + "]");
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for the process, unlike Unity, which saves them between runs.
		/// </summary>
		static Dictionary<string, int> ints = new ();
		public static int GetInt (string key, int value = 0) => ints.GetValueOrDefault (key, value);
		public static void SetInt (string key, int value) => ints[key] = value;
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text;
	}

	public class Slider : MonoBehaviour {
		public float value, maxValue;
	}
}
