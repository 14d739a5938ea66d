// Stand-in for the Unity engine: objects, components and the frame loop (Awake, Start, triggers,
// Update, coroutines, agents) as shared/UNITY.md describes; only what src/ and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine {
	public class Object {
		public string name;

		public static T FindObjectOfType<T>() where T : Object {
			return Engine.activeComponents.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool CompareTag(string tag) => gameObject.tag == tag;
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { routine = routine });
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Quaternion localRotation { get => rotation; set => rotation = value; }

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			rotation = new Quaternion(rotation.q * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle)).q);
		}

		public Vector3 TransformDirection(Vector3 direction) => new Vector3(System.Numerics.Vector3.Transform(direction.N, rotation.q));
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Awake and Start wait for the next Engine frame here, whereas Unity calls Awake inside
		/// AddComponent on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
	}

	/// <summary>The host's side of the engine: the objects of the loaded scene and the frame loop.</summary>
	public static class Engine {
		public const float frameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static long frame;
		internal static double now => frame * (double)frameTime;
		internal static IEnumerable<Component> activeComponents => objects.Where(o => o.activeSelf).SelectMany(o => o.components);

		internal class Routine {
			public IEnumerator routine;
			public long frame;
			public double time;
		}

		/// <summary>Plays game time, a frame at a time.</summary>
		public static void Play(float seconds) {
			for (long last = frame + (long)Math.Round(seconds / frameTime); frame < last; ) Frame();
		}

		static void Frame() {
			frame++;
			var components = activeComponents.ToList();
			var scripts = components.OfType<MonoBehaviour>().ToList();
			foreach (var script in scripts.Where(s => !s.awoken)) { script.awoken = true; Send(script, "Awake"); }
			foreach (var script in scripts.Where(s => !s.started)) { script.started = true; Send(script, "Start"); }
			var colliders = components.OfType<Collider>().ToList();
			// Only the trigger object's own scripts get OnTriggerEnter and OnTriggerStay, and
			// OnTriggerExit is never sent; Unity messages both objects and sends OnTriggerExit on
			// leaving.
			foreach (var trigger in colliders.Where(c => c.isTrigger))
				foreach (var other in colliders.Where(c => c.gameObject != trigger.gameObject)) {
					if (Vector3.Distance(trigger.transform.position, other.transform.position) >= trigger.radius + other.radius) {
						touching.Remove((trigger, other));
						continue;
					}
					var targets = trigger.gameObject.components.OfType<MonoBehaviour>().ToList();
					if (touching.Add((trigger, other))) targets.ForEach(s => Send(s, "OnTriggerEnter", other));
					targets.ForEach(s => Send(s, "OnTriggerStay", other));
				}
			foreach (var script in scripts.Where(s => s.gameObject.activeSelf)) Send(script, "Update");
			// Routines keep running after their object is deactivated, unlike Unity, which stops
			// an object's coroutines when it is deactivated; only a scene load clears them here.
			foreach (var routine in routines.Where(r => frame >= r.frame && now >= r.time - 1e-4).ToList()) {
				routines.Remove(routine);
				Resume(routine);
			}
			foreach (var agent in components.OfType<NavMeshAgent>()) agent.Walk();
		}

		internal static void Resume(Routine routine) {
			try {
				if (!routine.routine.MoveNext()) return;
			} catch (Exception e) {
				Log(e);
				return;
			}
			var wait = routine.routine.Current as WaitForSeconds;
			routine.frame = frame + 1;
			routine.time = now + (wait?.seconds ?? 0);
			routines.Add(routine);
		}

		internal static void Clear() {
			objects.Clear();
			routines.Clear();
			touching.Clear();
		}

		static void Send(MonoBehaviour script, string message, params object[] args) {
			try {
				script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
			} catch (TargetInvocationException e) {
				Log(e.InnerException);
			}
		}

		internal static void Log(Exception e) => Console.Error.WriteLine(e.GetType().FullName + ": " + e.Message);
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string loaded { get; private set; }

		/// <summary>The host's part: registers the code that builds a scene under its name.</summary>
		public static void Register(string name, Action build) => scenes[name] = build;

		/// <summary>
		/// The scene is built at once inside this call, whereas Unity completes a LoadScene in the
		/// next frame.
		/// </summary>
		public static void LoadScene(string name) {
			if (!scenes.TryGetValue(name, out var build)) {
				Console.Error.WriteLine("Scene '" + name + "' could not be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.Clear();
			loaded = name;
			build();
		}
	}
}
