// Stand-in for the Unity engine's renderers, materials, text, sound, particles and animation:
// state only, drawn or played nowhere.
namespace UnityEngine
{
	public class Shader : Object
	{
	}

	public class Material : Object
	{
		private System.Collections.Generic.Dictionary<string, object> properties = new System.Collections.Generic.Dictionary<string, object>();

		public Material(Shader shader)
		{
		}

		public Material(Material source)
		{
			properties = new System.Collections.Generic.Dictionary<string, object>(source.properties);
		}

		// "_Color"
		public Color color
		{
			get { return properties.ContainsKey("_Color") ? (Color)properties["_Color"] : new Color(1, 1, 1, 1); }
			set { properties["_Color"] = value; }
		}

		public void SetColor(string name, Color value)
		{
			properties[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			properties[name] = value;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material((Shader)null);
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
	}

	public class Font : Object
	{
		public Material material = new Material((Shader)null);
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font = new Font();
	}

	public class RenderTexture : Object
	{
	}

	public static class Graphics
	{
		public static void Blit(RenderTexture source, RenderTexture destination, Material material)
		{
		}
	}

	// A blank placeholder with a name
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying;
		private bool paused;

		public void Play()
		{
			isPlaying = true;
			paused = false;
		}

		public void Stop()
		{
			isPlaying = false;
			paused = false;
		}

		public void Pause()
		{
			paused = isPlaying;
			isPlaying = false;
		}

		public void UnPause()
		{
			isPlaying = paused;
			paused = false;
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float startSize = 1f;
	}

	public class Animator : Behaviour
	{
	}
}
