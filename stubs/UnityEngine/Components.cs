// Stand-in for Unity's built-in components and assets (Animator, AudioSource, Collider, Rigidbody,
// ParticleSystem, Renderer, Sprite, Texture2D): nothing is drawn or heard; each keeps the state the
// game's scripts read.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// An animation controller asset; length is its clip's length in seconds.
	/// </summary>
	public class RuntimeAnimatorController : Object
	{
		public float length = 1f;
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
	}

	/// <summary>
	/// The clip's normalized time grows with game time while the animator is enabled, active and has a
	/// controller; a new controller starts again from 0.
	/// </summary>
	public class Animator : Behaviour
	{
		RuntimeAnimatorController controller;
		float normalizedTime;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return controller; }
			set
			{
				controller = value;
				normalizedTime = 0;
			}
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			this.normalizedTime = normalizedTime;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { normalizedTime = normalizedTime };
		}

		internal void Advance(float deltaTime)
		{
			if (enabled && controller != null) normalizedTime += deltaTime / Math.Max(controller.length, 0.0001f);
		}
	}

	/// <summary>
	/// Nothing is heard: Play prints the source's name (what the example shows as a sound played).
	/// </summary>
	public class AudioSource : Behaviour
	{
		public Audio.AudioMixerGroup outputAudioMixerGroup;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("[sound] " + name + (AudioListener.volume == 0 ? " (muted)" : string.Empty));
		}

		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	/// <summary>
	/// A box of size centred on the object's position; only x and y are compared.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
		public bool enabled = true;

		internal bool Overlaps(Collider other)
		{
			Vector3 a = transform.position;
			Vector3 b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
		}
	}

	/// <summary>
	/// Forces change the velocity as one physics step of 0.02 s would; the loop moves the object by it.
	/// </summary>
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity;

		public void AddForce(Vector3 force) { velocity += force * (0.02f / mass); }

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
	}

	public class ParticleSystem : Component { }

	public class Sprite : Object { }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }

		public virtual int height { get; protected set; }
	}

	public enum TextureFormat { RGBA32, ARGB32, RGB24 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

		/// <summary>
		/// Takes the PNG's width and height from its header.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object { }

	public class AudioMixerGroup : Object { }
}

namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public bool resizeTextForBestFit;
	}

	public class RawImage : Graphic
	{
		public Texture texture;

		/// <summary>
		/// Sizes the rectangle to the texture's pixels.
		/// </summary>
		public void SetNativeSize()
		{
			if (texture != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
		}
	}

	public class InputField : MonoBehaviour
	{
		public string text = string.Empty;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
}
