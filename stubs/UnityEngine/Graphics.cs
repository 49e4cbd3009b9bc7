// Stand-in for the engine's graphics (UnityEngine: Texture, Texture2D, RenderTexture, Camera, Material, Renderer,
// RenderSettings, Sprite; UnityEngine.UI.Image, Button). Camera.Render paints the colours of the camera object's active
// child renderers, one band each; PNG files are real (BigGustave).
using System;
using System.Collections.Generic;
using System.Linq;
using BigGustave;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int w, h;
		internal byte[] px;
		public int width => w;
		public int height => h;
		internal byte[] Pixels => px ??= new byte[w * h * 4];
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			w = width; h = height;
			px = Enumerable.Repeat((byte)255, w * h * 4).ToArray();
		}

		public bool LoadImage(byte[] data)
		{
			Png png;
			// Only PNG data loads here, whereas the engine's LoadImage also takes JPG.
			try { png = Png.Open(data); } catch (Exception) { return false; }
			w = png.Width; h = png.Height; px = new byte[w * h * 4];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					Pixel p = png.GetPixel(x, h - 1 - y);
					int i = (y * w + x) * 4;
					px[i] = p.R; px[i + 1] = p.G; px[i + 2] = p.B; px[i + 3] = p.A;
				}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			// BigGustave's FromBgra32Pixels reads the bytes in R, G, B, A order; rows go top-down in a PNG.
			var rows = new byte[w * h * 4];
			for (int y = 0; y < h; y++) Array.Copy(px, (h - 1 - y) * w * 4, rows, y * w * 4, w * 4);
			return PngBuilder.FromBgra32Pixels(rows, w, h, true).Save();
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture rt = RenderTexture.active;
			if (rt is null) return;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
					if (sx < 0 || sy < 0 || sx >= rt.w || sy >= rt.h || dx < 0 || dy < 0 || dx >= w || dy >= h) continue;
					Array.Copy(rt.Pixels, (sy * rt.w + sx) * 4, px, (dy * w + dx) * 4, 4);
				}
		}

		/// <summary>
		/// This does nothing because pixel changes are already in the array that later reads use,
		/// whereas the engine uploads them to the GPU here.
		/// </summary>
		public void Apply() { }

	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth = 24) { w = width; h = height; }
	}

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture { get; set; }

		public void Render()
		{
			RenderTexture rt = targetTexture;
			if (rt is null) return;
			List<Renderer> rs = transform.All().Skip(1).Where(t => t.gameObject.activeInHierarchy)
				.Select(t => t.GetComponent<Renderer>()).Where(r => r is not null && r.enabled).ToList();
			byte[] p = rt.Pixels;
			for (int y = 0; y < rt.h; y++)
			{
				Color c = rs.Count == 0 ? Color.black : rs[y * rs.Count / rt.h].material.color;
				for (int x = 0; x < rt.w; x++)
				{
					int i = (y * rt.w + x) * 4;
					p[i] = B(c.r); p[i + 1] = B(c.g); p[i + 2] = B(c.b); p[i + 3] = B(c.a);
				}
			}
		}

		static byte B(float f) => (byte)Math.Round(Mathf.Clamp(f, 0, 1) * 255);
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => textures.GetValueOrDefault("_MainTex"); set => SetTexture("_MainTex", value); }
		public void SetColor(string name, Color value) => colors[name] = value;
		public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
		public void SetTexture(string name, Texture value) => textures[name] = value;
		internal Material Copy()
		{
			var m = new Material { name = name };
			foreach (var kv in colors) m.colors[kv.Key] = kv.Value;
			foreach (var kv in textures) m.textures[kv.Key] = kv.Value;
			return m;
		}
	}

	public class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;
		public Material material { get => mat ??= new Material(); set => mat = value; }
		internal override Component Clone() { var r = (Renderer)base.Clone(); r.mat = mat?.Copy(); return r; }
	}

	public class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1);
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		/// <summary>
		/// The rect, pivot and pixelsPerUnit arguments are ignored, so the sprite stands for the
		/// whole texture, whereas the engine cuts it to rect.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture, name = texture?.name };
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public UnityEngine.Sprite sprite { get; set; }
	}

	// A panel button: shown by the Player while active, pressed by a click on its object's name.
	public class Button : MonoBehaviour
	{
		public System.Action onClick;
	}
}
