// Stand-in for Unity's rendering and media types: textures, sprites, materials, renderers, particles, animator, microphone (engine not available here).
using System;
using System.Collections.Generic;
using BigGustave;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3 }

	public enum FilterMode { Bilinear = 1 }

	public enum TextureWrapMode { Clamp = 1 }

	public class Texture : Object
	{
		internal int w, h;

		public int width { get { return w; } }

		public int height { get { return h; } }

		public FilterMode filterMode { get; set; }

		public TextureWrapMode wrapMode { get; set; }
	}

	// Pixels as Colors, row 0 at the bottom as in Unity.
	public partial class Texture2D : Texture
	{
		internal Color[] pixels;

		/// <summary>
		/// The format and mipChain arguments are ignored and pixels are always stored as Colors.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			w = width;
			h = height;
			pixels = new Color[w * h];
		}

		/// <summary>
		/// Does nothing in this stub because pixels are read straight from the array; Unity uploads
		/// the data to the GPU.
		/// </summary>
		public void Apply() { }

		// The screen is blank: the region reads as opaque black.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.h; y++)
				for (int x = 0; x < (int)source.w; x++) {
					int tx = destX + x, ty = destY + y;
					if (tx >= 0 && ty >= 0 && tx < w && ty < h) pixels[ty * w + tx] = new Color(0, 0, 0, 1);
				}
		}

		static byte B(float f) { return (byte)Math.Round(Math.Max(0, Math.Min(1, f)) * 255); }

		public byte[] EncodeToPNG()
		{
			PngBuilder png = PngBuilder.Create(w, h, true);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++) {
					Color c = pixels[y * w + x];
					png.SetPixel(new Pixel(B(c.r), B(c.g), B(c.b), B(c.a), false), x, h - 1 - y);
				}
			return png.Save();
		}

		/// <summary>
		/// Only PNG data loads here, and anything else returns false; Unity also decodes JPG.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			Png png;
			try { png = Png.Open(data); } catch (Exception) { return false; }
			w = png.Width;
			h = png.Height;
			pixels = new Color[w * h];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++) {
					Pixel p = png.GetPixel(x, h - 1 - y);
					pixels[y * w + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
				}
			return true;
		}
	}

	public class Sprite : Object
	{
		internal Texture2D texture;

		/// <summary>
		/// The rect and pivot are ignored, so the sprite always covers the whole texture.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture };
		}
	}

	public partial class Material : Object
	{
		internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
	}

	public class Renderer : Component
	{
		Material mat;

		public bool enabled { get; set; } = true;

		public Material material
		{
			get { return mat ?? (mat = new Material { name = gameObject.name + " (Instance)" }); }
			set { mat = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;
	}

	public class ParticleSystem : Component
	{
		internal bool playing = true;

		public void Stop() { playing = false; }
	}

	public class Animator : Behaviour
	{
		internal string state;

		public void Play(string stateName) { state = stateName; }
	}

	// A ring buffer filled with the samples a host feeds (silence otherwise).
	public class AudioClip : Object
	{
		internal float[] data;
		internal int pos;

		public int samples { get { return data.Length; } }

		public bool GetData(float[] data, int offsetSamples)
		{
			for (int i = 0; i < data.Length; i++)
				data[i] = this.data[((offsetSamples + i) % this.data.Length + this.data.Length) % this.data.Length];
			return true;
		}
	}

	public static class Microphone
	{
		internal static AudioClip clip;

		/// <summary>
		/// The device name and loop flag are ignored; the clip always works as a ring buffer of
		/// lengthSec * frequency samples.
		/// </summary>
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			clip = new AudioClip { name = "Microphone", data = new float[Math.Max(1, lengthSec * frequency)] };
			return clip;
		}

		public static int GetPosition(string deviceName) { return clip == null ? 0 : clip.pos; }
	}
}
