// Stand-in for the Unity engine, not the engine: sound, animation, particles, sprites, lights,
// projectors, textures and UI components only record what the scripts ask of them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public float volume = 1;
		/// <summary>
		/// isPlaying stays true once set here, unlike Unity, where it turns false when playback
		/// ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string name, float value) { floats[name] = value; }

		// host
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public int particleCount;
		public void Emit(int count) { particleCount += count; }
		public void Play() { isPlaying = true; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public bool flipX;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Light : Behaviour
	{
	}

	public class Projector : Behaviour
	{
		public Material material = new Material();
	}

	public class Material
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type required;
		public RequireComponent(Type type) { required = type; }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Text : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
		public string text = "";
	}
}
