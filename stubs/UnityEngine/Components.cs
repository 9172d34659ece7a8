// Stand-in for Unity's camera, audio, particle, animation and rendering components and assets: they
// keep the plain state that the scripts set; sounds played are written to the log.
using System;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are dropped in this stub; Unity's texture keeps them as its size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Font : Object { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		readonly System.Collections.Generic.Dictionary<string, Color> colors = new System.Collections.Generic.Dictionary<string, Color>();
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out var c) ? c : Color.white; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
	}

	/// <summary>A perspective camera with a 60 degree vertical field of view.</summary>
	public class Camera : Behaviour
	{
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float focal = Screen.height * 0.5f / (float)Math.Tan(30 * Mathf.Deg2Rad);
			return new Vector3(Screen.width * 0.5f + local.x / local.z * focal, Screen.height * 0.5f + local.y / local.z * focal, local.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public AudioClip clip;

		public void Play() { Debug.Log("Sound: " + (clip != null ? clip.name : name)); }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { Debug.Log("Sound: " + (clip != null ? clip.name : name)); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("Sound: " + (clip != null ? clip.name : "none") + " at " + position); }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying = true;
		/// <summary>
		/// The name is ignored here: any call clears isPlaying, while Unity stops only the
		/// animation of that name.
		/// </summary>
		public void Stop(string name) { isPlaying = false; }
	}

	public class Animator : Behaviour { }

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}
}
