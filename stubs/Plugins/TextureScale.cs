// Stand-in for the TextureScale utility: bilinear resize of a Texture2D's pixels in place (the caller calls Apply()).
using UnityEngine;

public static class TextureScale
{
	public static void Bilinear(Texture2D tex, int newWidth, int newHeight)
	{
		int w = tex.width, h = tex.height;
		Color[] src = tex.GetPixels();
		Color[] dst = new Color[newWidth * newHeight];
		float sx = newWidth > 1 ? (w - 1f) / (newWidth - 1) : 0f;
		float sy = newHeight > 1 ? (h - 1f) / (newHeight - 1) : 0f;
		for (int y = 0; y < newHeight; y++) {
			float fy = y * sy;
			int y0 = (int)fy, y1 = y0 + 1 < h ? y0 + 1 : y0;
			for (int x = 0; x < newWidth; x++) {
				float fx = x * sx;
				int x0 = (int)fx, x1 = x0 + 1 < w ? x0 + 1 : x0;
				Color top = PluginMath.Lerp(src[y0 * w + x0], src[y0 * w + x1], fx - x0);
				Color bottom = PluginMath.Lerp(src[y1 * w + x0], src[y1 * w + x1], fx - x0);
				dst[y * newWidth + x] = PluginMath.Lerp(top, bottom, fy - y0);
			}
		}
		tex.Resize(newWidth, newHeight);
		// Unlike the TextureScale utility, which calls Apply itself, this ends without Apply.
		tex.SetPixels(dst);
	}
}
