// Stand-in of the Unity engine (not Unity itself): objects, components and the engine's own components,
// with only the members that the game's scripts, CameraFade and the examples call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
#pragma warning disable 660, 661

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		static bool Gone (Object o) { return (object)o == null || o.destroyed; }
		public static bool operator == (Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !Gone(o); }

		/// <summary>A live copy of a GameObject and its components, with their field values, in the scene.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			// The rotation argument is ignored in this stub, unlike Unity, which gives the clone
			// that rotation.
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer, active = source.active };
			foreach (Component component in source.components.Skip(1)) {
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
				if (clone is Animator animator) animator.values = new Dictionary<string, object>(animator.values);
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			Engine.Wake(new[] { copy });
			return copy;
		}

		/// <summary>
		/// This stub removes the object at once, unlike Unity, which destroys it only after the
		/// current Update loop.
		/// </summary>
		public static void Destroy (Object obj) {
			if (obj is GameObject gameObject) {
				Engine.scene.Remove(gameObject);
				gameObject.components.ForEach(c => c.destroyed = true);
			} else {
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			obj.destroyed = true;
		}

		public static void DestroyObject (Object obj) { Destroy(obj); }

		public static void DontDestroyOnLoad (Object target) {
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, kept;
		internal readonly List<Component> components = new();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public bool activeSelf { get { return active; } }
		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component { return (T)components.Find(c => c is T); }

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.scene.Where(g => g.active && g.tag == tag).ToArray(); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>Awake, Start, Update, LateUpdate and OnCollisionEnter2D are found by name, as Unity does.</summary>
	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine (string methodName) {
			Engine.Timer timer = new Engine.Timer { owner = this, routine = (IEnumerator)Engine.Call(this, methodName) };
			Engine.timers.Add(timer);
			Engine.Step(timer);
			return new Coroutine();
		}

		public void Invoke (string methodName, float time) {
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time });
		}
	}

	public sealed class Coroutine {}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class Collider2D : Behaviour {}

	/// <summary>Its box is centred on the object, of the size that the host sets (one tile is one unit).</summary>
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		internal Bounds box { get { return new Bounds(transform.position, size); } }
	}

	/// <summary>Moves its object by velocity times the step; no gravity and no collision response.</summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Renderer : Component {
		public Vector2 size = new Vector2(1, 1);
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			float unit = orthographicSize * 2 / Screen.height;
			return transform.position + new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
		}
	}

	public class Animator : Behaviour {
		internal Dictionary<string, object> values = new();

		public void SetFloat (string name, float value) { values[name] = value; }
		public void SetBool (string name, bool value) { values[name] = value; }
		public void SetInteger (string name, int value) { values[name] = value; }
		/// <summary>
		/// This stub keeps a trigger set until it is written again, unlike Unity, where a
		/// transition that uses the trigger resets it.
		/// </summary>
		public void SetTrigger (string name) { values[name] = true; }
		public float GetFloat (string name) { return Get<float>(name); }
		public bool GetBool (string name) { return Get<bool>(name); }
		public int GetInteger (string name) { return Get<int>(name); }
		T Get<T> (string name) { return values.TryGetValue(name, out object value) ? (T)value : default(T); }
	}

	public class AudioClip : Object {
		public float length;
	}

	/// <summary>A clip that does not loop stops playing once its length of game time has passed.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		bool playing;
		float startTime;

		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startTime < clip.length); } }
		public void Play () { playing = true; startTime = Time.time; }
		public void Stop () { playing = false; }
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Collision2D {
		public GameObject gameObject;
		public Collider2D collider;
		public ContactPoint2D[] contacts;
	}
}
