// Stand-in for the Unity engine's services and built-in components (not Unity itself): Time, Random,
// PlayerPrefs (in memory), Debug, Resources, scenes, colliders, renderers, UI, and plain stand-ins for
// the devices: audio prints the clip played, the animator keeps its parameters, the NavMeshAgent walks
// straight to its destination, the camera keeps its fields, gizmos draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Each frame counts as a fixed 0.02 s times timeScale, so a test can turn frames into
		/// seconds; Unity measures the real time of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run draws the same numbers until InitState is called; Unity
		/// seeds its generator from a changing value at each launch.
		/// </summary>
		static System.Random random = new System.Random(0);

		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}

		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max)
		{
			return max > min ? random.Next(min, max) : min;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and are lost with the process; Unity writes PlayerPrefs to
		/// disk, so they outlast a launch.
		/// </summary>
		internal static readonly Dictionary<string, object> data = new Dictionary<string, object>();

		public static bool HasKey(string key) { return data.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return data.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return data.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetInt(string key, int value) { data[key] = value; }
		public static void SetFloat(string key, float value) { data[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Engine.prefabs.TryGetValue(path, out Object o) ? o : null;
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class Sprite : Object
	{
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip sound)
		{
			Debug.Log("sound: " + sound?.name);
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		Dictionary<string, object> parameters;

		public void SetBool(string name, bool value)
		{
			(parameters ??= new Dictionary<string, object>())[name] = value;
		}

		public void SetInteger(string name, int value)
		{
			(parameters ??= new Dictionary<string, object>())[name] = value;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.pending = sceneName; }
		public static void LoadScene(int sceneBuildIndex) { Engine.pending = sceneBuildIndex; }
		public static Scene GetActiveScene() { return Engine.scene; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Slider : Behaviour
	{
		public float minValue, maxValue = 1;
		public bool interactable = true;
		public readonly SliderEvent onValueChanged = new SliderEvent();
		float current;

		/// <summary>Clamped to minValue..maxValue; onValueChanged fires only when the value changes.</summary>
		public float value
		{
			get { return current; }
			set
			{
				float v = Math.Clamp(value, minValue, maxValue);
				if (v == current)
					return;
				current = v;
				foreach (Action<float> listener in onValueChanged.listeners.ToArray())
					listener(v);
			}
		}

		public class SliderEvent
		{
			internal readonly List<Action<float>> listeners = new List<Action<float>>();

			public void AddListener(Action<float> call)
			{
				listeners.Add(call);
			}
		}
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		void Update()
		{
			if (destination.HasValue)
				transform.position = Vector3.MoveTowards(transform.position, destination.Value, speed * Time.deltaTime);
		}
	}
}
