// Stand-in for the Unity engine: the components, assets and services that src/ calls, and what the
// host reads of them (animations triggered, sounds played).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Animator : Component {
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		/// <summary>The host's part: the triggers set, in order.</summary>
		public readonly List<string> triggered = new List<string>();

		public void SetTrigger(string name) => triggered.Add(name);
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.GetValueOrDefault(name);
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>The host's part: the clips played once, in order.</summary>
		public readonly List<AudioClip> playedOnce = new List<AudioClip>();

		/// <summary>
		/// isPlaying stays true until Stop is called, whereas in Unity it turns false once a
		/// non-looping clip has finished.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => playedOnce.Add(clip);
	}

	/// <summary>A sphere on the flat ground.</summary>
	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class CharacterController : Collider {
		public Vector3 velocity { get; private set; }

		/// <summary>
		/// Only clamps height at 0 and never collides with other colliders, unlike Unity's
		/// CharacterController; velocity is this move divided by the fixed frame time.
		/// </summary>
		public void Move(Vector3 motion) {
			var from = transform.position;
			var to = new Vector3(from.x + motion.x, Math.Max(0, from.y + motion.y), from.z + motion.z);
			transform.position = to;
			velocity = (to - from) * (1 / Time.deltaTime);
		}
	}

	public class Material : Object {
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Color color;

		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.GetValueOrDefault(name);
	}

	public class MeshRenderer : Component {
		public Material material = new Material();
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Sprite : Object { }

	public static class Resources {
		/// <summary>One asset a file of the build's Resources/path folder, by name.</summary>
		public static T[] LoadAll<T>(string path) where T : Object, new() {
			var folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(folder)) return new T[0];
			return Directory.GetFiles(folder).Order().Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
		}
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public static class Application {
		public static void LoadLevel(string name) => SceneManager.LoadScene(name);
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public float fillAmount;
		public Sprite overrideSprite;
	}

	public class Text : Component {
		public string text;
	}
}

namespace UnityEngine.AI {
	public class NavMeshAgent : Component {
		public float speed = 3.5f;
		Vector3? destination;

		public void SetDestination(Vector3 target) => destination = target;

		/// <summary>Walks straight toward the last destination at speed, and stops there.</summary>
		internal void Walk() {
			if (destination is not Vector3 target) return;
			var way = target - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = way.magnitude <= step ? target : new Vector3(transform.position.N + way.N * (step / way.magnitude));
		}
	}
}

namespace UnityEngine.Assertions {
	public static class Assert {
		public static void IsNotNull(object value) {
			if (value == null) Console.Error.WriteLine("Assertion failed. Value was Null");
		}
	}
}
