// Stand-in of the Unity engine (not Unity itself): the frame loop, scenes, input, physics and saved
// settings. The host (an example or a test) registers the scenes, sets the input and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// The host's side of the engine, which Unity itself plays.
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new();
		public static readonly List<GameObject> scene = new();
		internal static readonly List<Timer> timers = new();
		internal static string loading;

		// A coroutine, or an Invoke when it has no routine.
		internal class Timer { public MonoBehaviour owner; public IEnumerator routine; public string method; public float due; }

		// A template outside the scene: not updated, not found by tag, not collided.
		public static GameObject Prefab (string name) {
			GameObject prefab = new GameObject(name);
			scene.Remove(prefab);
			return prefab;
		}

		// Removes every object and pending call, as a new run of the engine would start.
		public static void Reset () {
			foreach (GameObject gameObject in scene.ToArray()) Object.Destroy(gameObject);
			timers.Clear();
			loading = null;
		}

		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			if (loading != null) {
				string name = loading;
				loading = null;
				Application.LoadLevel(name);
			}
			Wake(scene);
			MonoBehaviour[] behaviours = scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => Live(b) && !b.started)) {
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			Send(behaviours, "Update");
			foreach (Timer timer in timers.ToArray()) {
				// An Invoke still fires on a deactivated object; a coroutine ends with its object.
				if (timer.owner.destroyed || timer.routine != null && !timer.owner.gameObject.active) timers.Remove(timer);
				else if (timer.due <= Time.time && timer.routine != null) Step(timer);
				else if (timer.due <= Time.time) {
					timers.Remove(timer);
					Call(timer.owner, timer.method);
				}
			}
			Send(behaviours, "LateUpdate");
			Physics2D.Step(deltaTime);
			Input.touches = new Touch[0];
			Input.mouseButtonDown = -1;
			Input.keysDown.Clear();
		}

		internal static void Wake (IEnumerable<GameObject> gameObjects) {
			foreach (MonoBehaviour behaviour in gameObjects.Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.awoken).ToArray()) {
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
		}

		static bool Live (MonoBehaviour behaviour) {
			return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.active;
		}

		internal static void Send (IEnumerable<MonoBehaviour> behaviours, string method, object argument = null) {
			foreach (MonoBehaviour behaviour in behaviours.ToArray().Where(b => Live(b) && b.started)) Call(behaviour, method, argument);
		}

		internal static object Call (MonoBehaviour behaviour, string name, object argument = null) {
			MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
		}

		internal static void Step (Timer timer) {
			if (!timer.routine.MoveNext()) {
				timers.Remove(timer);
				return;
			}
			WaitForSeconds wait = timer.routine.Current as WaitForSeconds;
			timer.due = Time.time + (wait == null ? 0 : wait.seconds);
		}
	}

	public static class Application {
		public static string loadedLevelName;

		// Removes every object not kept by DontDestroyOnLoad and builds the named scene.
		public static void LoadLevel (string name) {
			if (!Engine.scenes.TryGetValue(name, out Action build)) {
				Console.Error.WriteLine("Scene '" + name + "' can't be loaded: it is not in the build.");
				return;
			}
			foreach (GameObject gameObject in Engine.scene.Where(g => !g.kept).ToArray()) Object.Destroy(gameObject);
			loadedLevelName = name;
			build();
		}

		public static AsyncOperation LoadLevelAsync (string name) { Engine.loading = name; return new AsyncOperation(); }
	}

	public sealed class AsyncOperation {}

	public static class Time {
		public static float deltaTime, time;
	}

	// The input of one frame, set by the host and cleared after the frame.
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static int mouseButtonDown = -1;
		public static readonly HashSet<KeyCode> keysDown = new();

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches[index]; }
		public static bool GetMouseButtonDown (int button) { return button == mouseButtonDown; }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains(key); }
	}

	// The screen's size in pixels, set by the host.
	public static class Screen {
		public static int width = 800, height = 480;
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int seed { set { random = new System.Random(value); } }
		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	public static class Physics2D {
		static readonly HashSet<(int, int)> ignoredLayers = new();
		static readonly HashSet<(Collider2D, Collider2D)> ignoredPairs = new();
		static HashSet<(Collider2D, Collider2D)> touching = new();

		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore) {
			if (ignore) ignoredLayers.Add(Pair(layer1, layer2));
			else ignoredLayers.Remove(Pair(layer1, layer2));
		}

		public static bool GetIgnoreLayerCollision (int layer1, int layer2) { return ignoredLayers.Contains(Pair(layer1, layer2)); }
		static (int, int) Pair (int layer1, int layer2) { return (Math.Min(layer1, layer2), Math.Max(layer1, layer2)); }

		public static void IgnoreCollision (Collider2D collider1, Collider2D collider2, bool ignore) {
			if (ignore) ignoredPairs.Add((collider1, collider2));
			else ignoredPairs.Remove((collider1, collider2));
		}

		public static Collider2D OverlapPoint (Vector2 point) { return Colliders().FirstOrDefault(c => c.box.Contains(point)); }

		static BoxCollider2D[] Colliders () {
			return Engine.scene.Where(g => g.active).Select(g => g.GetComponent<BoxCollider2D>()).Where(c => c != null && c.enabled).ToArray();
		}

		// Moves each rigidbody, then sends OnCollisionEnter2D to both objects for each box that it newly
		// overlaps. The normal is the axis of least overlap, pointing from the other box to this one.
		internal static void Step (float deltaTime) {
			HashSet<(Collider2D, Collider2D)> overlapping = new();
			BoxCollider2D[] colliders = Colliders();
			foreach (Rigidbody2D body in Engine.scene.Where(g => g.active).Select(g => g.rigidbody2D).Where(r => r != null).ToArray()) {
				body.transform.position += (Vector3)(body.velocity * deltaTime);
				BoxCollider2D mine = body.GetComponent<BoxCollider2D>();
				if (!mine || !mine.enabled) continue;
				foreach (BoxCollider2D other in colliders) {
					if (other.gameObject == mine.gameObject || GetIgnoreLayerCollision(mine.gameObject.layer, other.gameObject.layer)
						|| ignoredPairs.Contains((mine, other)) || ignoredPairs.Contains((other, mine))) continue;
					Bounds a = mine.box, b = other.box;
					float dx = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
					float dy = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
					if (dx <= 0 || dy <= 0 || !overlapping.Add((mine, other)) || touching.Contains((mine, other))) continue;
					Vector2 normal = dx < dy ? new Vector2(Math.Sign(a.center.x - b.center.x), 0) : new Vector2(0, Math.Sign(a.center.y - b.center.y));
					Collide(mine.gameObject, other, normal);
					Collide(other.gameObject, mine, -normal);
				}
			}
			touching = overlapping;
		}

		static void Collide (GameObject target, Collider2D other, Vector2 normal) {
			Collision2D collision = new Collision2D { gameObject = other.gameObject, collider = other, contacts = new[] { new ContactPoint2D { normal = normal } } };
			Engine.Send(target.components.OfType<MonoBehaviour>(), "OnCollisionEnter2D", collision);
		}
	}

	// Kept in a file so that scores outlive a run; path is the host's setting.
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values () {
			if (values == null) {
				values = new();
				if (File.Exists(path)) foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split('='))) values[pair[0]] = int.Parse(pair[1]);
			}
			return values;
		}

		public static bool HasKey (string key) { return Values().ContainsKey(key); }
		public static int GetInt (string key) { Values().TryGetValue(key, out int value); return value; }
		public static void SetInt (string key, int value) { Values()[key] = value; }
		public static void Save () { File.WriteAllLines(path, Values().Select(p => p.Key + "=" + p.Value)); }
		public static void DeleteAll () { values = new(); File.Delete(path); }
	}
}
