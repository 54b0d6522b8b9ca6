using System.IO;
using UnityEngine;

public static class ScreenCaptureUtil
{
    /// <summary>
    /// The camera's image of rect.
    /// </summary>
    public static Texture2D CaptureCamera(Camera camera, Rect rect)
    {
        var texture = new Texture2D((int)rect.width, (int)rect.height);
        texture.ReadPixels(rect, 0, 0);
        texture.Apply();
        return texture;
    }

    /// <summary>
    /// Draws overlay onto texture with its lower left corner at (x, y).
    /// </summary>
    public static void TextureCombin(Texture2D texture, Texture2D overlay, int x, int y)
    {
        for (int i = 0; i < overlay.width; i++)
        {
            for (int j = 0; j < overlay.height; j++)
                texture.SetPixel(x + i, y + j, overlay.GetPixel(i, j));
        }
        texture.Apply();
    }

    public static void SaveTexture(Texture2D texture, string folder, string fileName)
    {
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, fileName), texture.EncodeToPNG());
    }
}
