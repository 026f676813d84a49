// Stand-in for Unity's engine (UnityEngine): cameras, rendering, particles, animation and sound as
// plain state, with no output.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The first enabled camera tagged MainCamera; null without one.</summary>
		public static Camera main
		{
			get { return Engine.ActiveComponents().OfType<Camera>().FirstOrDefault(c => c.enabledValue && c.tag == "MainCamera"); }
		}
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material instance;

		// Each renderer gets its own copy of the material, as Unity's renderer.material does.
		public Material material
		{
			get
			{
				if (instance == null)
					instance = new Material();
				return instance;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class LineRenderer : Renderer
	{
		readonly Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public bool enableEmission = true;
		public bool isPlaying;
		public int particleCount;

		public void Play() { isPlaying = true; }
		/// <summary>
		/// Only adds to the count, which never falls, unlike Unity, where particles expire.
		/// </summary>
		public void Emit(int count) { particleCount += count; }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		readonly List<AnimationState> states = new List<AnimationState>();
		string playing;

		/// <summary>
		/// Stays true until Stop, unlike Unity, where a non-looping clip stops at its end.
		/// </summary>
		public bool isPlaying { get { return playing != null; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip });
		}

		/// <summary>Plays the default clip.</summary>
		public bool Play()
		{
			if (clip == null)
				return false;
			playing = clip.name;
			return true;
		}

		public bool Play(string animation)
		{
			if (!states.Any(s => s.name == animation) && (clip == null || clip.name != animation))
				return false;
			playing = animation;
			return true;
		}

		public void Stop() { playing = null; }

		public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		float playingUntil = float.NegativeInfinity;

		/// <summary>True until the clip's length has passed since it was played.</summary>
		public bool isPlaying { get { return Time.time < playingUntil; } }

		public void Play() { playingUntil = Time.time + (clip != null ? clip.length : 0f); }
		public void Stop() { playingUntil = float.NegativeInfinity; }
		public void PlayOneShot(AudioClip oneShot) { playingUntil = System.Math.Max(playingUntil, Time.time + oneShot.length); }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			parameters[name] = value;
			// Returns true for any name, unlike Unity, which returns false for a parameter that is
			// not exposed.
			return true;
		}
	}
}
