// Stand-in for UnityEngine.Texture, Texture2D, RenderTexture and TextureFormat: CPU pixel buffers (rows bottom-up as in Unity), PNG/JPG through the Stb packages.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine {

	public enum TextureFormat {
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public class Texture : Object {
		protected int w;
		protected int h;
		// Row 0 is the bottom row, as Unity's pixel coordinates.
		internal Color[] pixels = new Color[0];

		public int width {
			get { return w; }
		}

		public int height {
			get { return h; }
		}

		internal void Allocate(int width, int height, Color fill) {
			w = Math.Max(width, 0);
			h = Math.Max(height, 0);
			pixels = new Color[w * h];
			for (int i = 0; i < pixels.Length; i++) {
				pixels[i] = fill;
			}
		}
	}

	public class RenderTexture : Texture {
		public static RenderTexture active;

		// Nothing renders, so its content is what a cleared target holds: opaque black.
		public RenderTexture(int width, int height, int depth) {
			Allocate(width, height, new Color(0f, 0f, 0f, 1f));
		}
	}

	public class Texture2D : Texture {
		public TextureFormat format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) {
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) {
			format = textureFormat;
			Allocate(width, height, new Color(1f, 1f, 1f, 1f));
		}

		public Color GetPixel(int x, int y) {
			if (pixels.Length == 0) {
				return new Color(0f, 0f, 0f, 0f);
			}
			x = Math.Min(Math.Max(x, 0), w - 1);
			y = Math.Min(Math.Max(y, 0), h - 1);
			return pixels[y * w + x];
		}

		public void SetPixel(int x, int y, Color color) {
			if (x >= 0 && y >= 0 && x < w && y < h) {
				pixels[y * w + x] = color;
			}
		}

		// Copies the rectangle `source` of the active render target (RenderTexture.active, else the
		// screen, which shows nothing: opaque black) to this texture at (destX, destY). The screen
		// can be read only at the end of a frame, as in Unity.
		public void ReadPixels(Rect source, int destX, int destY) {
			RenderTexture rt = RenderTexture.active;
			if (rt == null && !Engine.drawing) {
				Debug.LogError("ReadPixels was called to read pixels from system frame buffer, while not inside drawing frame.");
				return;
			}
			int sw = rt != null ? rt.width : Screen.width;
			int sh = rt != null ? rt.height : Screen.height;
			int x0 = (int)source.x;
			int y0 = (int)source.y;
			for (int y = 0; y < (int)source.height; y++) {
				for (int x = 0; x < (int)source.width; x++) {
					int sx = x0 + x, sy = y0 + y;
					if (sx < 0 || sy < 0 || sx >= sw || sy >= sh) {
						continue;
					}
					SetPixel(destX + x, destY + y, rt != null ? rt.pixels[sy * sw + sx] : new Color(0f, 0f, 0f, 1f));
				}
			}
		}

		public void Apply() {
		}

		public bool LoadImage(byte[] data) {
			ImageResult image;
			try {
				image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			} catch (Exception) {
				return false;
			}
			if (image == null) {
				return false;
			}
			w = image.Width;
			h = image.Height;
			pixels = new Color[w * h];
			for (int y = 0; y < h; y++) {
				int src = (h - 1 - y) * w * 4;
				for (int x = 0; x < w; x++, src += 4) {
					pixels[y * w + x] = new Color(image.Data[src] / 255f, image.Data[src + 1] / 255f, image.Data[src + 2] / 255f, image.Data[src + 3] / 255f);
				}
			}
			return true;
		}

		public byte[] EncodeToPNG() {
			using (MemoryStream stream = new MemoryStream()) {
				new ImageWriter().WritePng(ToBytes(), w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
				return stream.ToArray();
			}
		}

		public byte[] EncodeToJPG(int quality = 75) {
			using (MemoryStream stream = new MemoryStream()) {
				new ImageWriter().WriteJpg(ToBytes(), w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, quality);
				return stream.ToArray();
			}
		}

		// RGBA bytes, top row first, as image files store them.
		private byte[] ToBytes() {
			byte[] data = new byte[w * h * 4];
			for (int y = 0; y < h; y++) {
				int dst = (h - 1 - y) * w * 4;
				for (int x = 0; x < w; x++, dst += 4) {
					Color c = pixels[y * w + x];
					data[dst] = ToByte(c.r);
					data[dst + 1] = ToByte(c.g);
					data[dst + 2] = ToByte(c.b);
					data[dst + 3] = ToByte(c.a);
				}
			}
			return data;
		}

		private static byte ToByte(float v) {
			return (byte)Math.Round(Math.Min(Math.Max(v, 0f), 1f) * 255f);
		}
	}
}
