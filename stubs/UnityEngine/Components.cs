// Stand-in for Unity's UnityEngine components (Unity does not run here): no sound, animation, physics or
// rendering; audio, animators, colliders and renderers hold the values they are given.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		// the clip last played at a point
		public static AudioClip lastPlayed;

		public void Play()
		{
			isPlaying = true;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			lastPlayed = clip;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider { }

	public class Collider2D : Behaviour { }

	public class Material : Object
	{
		public int renderQueue = 2000;

		public Material(string name)
		{
			this.name = name;
		}

		public Material(Material source)
		{
			name = source.name;
			renderQueue = source.renderQueue;
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;

		public Material material
		{
			get { return sharedMaterial; }
			set { sharedMaterial = value; }
		}
	}

	public class ParticleSystem : Component { }
}
