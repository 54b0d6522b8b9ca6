// Stand-in for the Unity engine (UnityEngine): only the members this project calls, with plain behaviour.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine;

public enum SendMessageOptions
{
    RequireReceiver,
    DontRequireReceiver,
}

[Serializable]
public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static bool operator ==(Vector3 a, Vector3 b) => Near(a.x - b.x, a.y - b.y, a.z - b.z, 0);
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public override bool Equals(object other) => other is Vector3 v && v.x == x && v.y == y && v.z == z;
    public override int GetHashCode() => HashCode.Combine(x, y, z);
    /// <summary>
    /// Prints floats in their default round-trip form, whereas Unity formats each component with
    /// two decimals.
    /// </summary>
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
    internal static bool Near(float a, float b, float c, float d) => a * a + b * b + c * c + d * d < 1e-10f;
}

[Serializable]
public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color red => new Color(1, 0, 0);
    public static Color green => new Color(0, 1, 0);
    public static Color white => new Color(1, 1, 1);
    public static Color clear => new Color(0, 0, 0, 0);
    public static Color gray => new Color(0.5f, 0.5f, 0.5f);
    public static bool operator ==(Color x, Color y) => Vector3.Near(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
    public static bool operator !=(Color x, Color y) => !(x == y);
    public override bool Equals(object other) => other is Color c && c.r == r && c.g == g && c.b == b && c.a == a;
    public override int GetHashCode() => HashCode.Combine(r, g, b, a);
}

[Serializable]
public struct Rect
{
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

public static class Application
{
    public static string version { get; set; } = "1.0.0";
    /// <summary>
    /// Points at a data folder under the working directory instead of the platform's per-user
    /// application folder that Unity uses.
    /// </summary>
    public static string persistentDataPath { get; set; } = Path.Combine(Environment.CurrentDirectory, "data");
    /// <summary>
    /// Only prints the URL; nothing is opened.
    /// </summary>
    public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
}

public static class Resources
{
    static readonly Dictionary<string, Object> assets = new();

    public static void Register(string path, Object asset) => assets[path] = asset;
    internal static void Reset() => assets.Clear();

    public static T Load<T>(string path) where T : Object
    {
        if (!assets.TryGetValue(path, out var asset) && (asset = FromFile(path, typeof(T))) is not null) assets[path] = asset;
        return asset as T;
    }

    /// <summary>
    /// Reads files from a Resources folder beside the program. A JSON file becomes the
    /// ScriptableObject named by its m_Script entry. Any other file yields a blank 16×16 Texture2D
    /// when a texture is requested, or a new empty instance of the requested type, so unlike Unity,
    /// nothing of the file's contents is read.
    /// </summary>
    static Object FromFile(string path, Type type)
    {
        var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
        var dir = Path.GetDirectoryName(full);
        var name = Path.GetFileName(full);
        var file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").OrderBy(f => f, StringComparer.Ordinal)
            .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name) : null;
        if (file is null) return null;
        Object asset;
        if (file.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
        {
            var json = File.ReadAllText(file);
            var script = (string)JObject.Parse(json)["m_Script"];
            var cls = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
                .FirstOrDefault(t => (t.Name == script || t.FullName == script) && typeof(ScriptableObject).IsAssignableFrom(t));
            if (cls is null) return null;
            asset = (Object)Activator.CreateInstance(cls, true);
            JsonConvert.PopulateObject(json, asset);
        }
        else if (typeof(Texture).IsAssignableFrom(type)) asset = new Texture2D(16, 16);
        else if (type.IsAbstract) return null;
        else asset = (Object)Activator.CreateInstance(type, true);
        asset.name = name;
        return asset;
    }

    static IEnumerable<Type> Types(Assembly assembly)
    {
        try
        {
            return assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException e)
        {
            return e.Types.Where(t => t is not null);
        }
    }
}

public class Camera : Behaviour
{
    static readonly List<Camera> enabledOrder = new();

    [field: SerializeField]
    public Rect pixelRect { get; set; } = new Rect(0, 0, 640, 360);

    /// <summary>
    /// Returns the most recently enabled camera that is still on, with no tag check. Unity returns
    /// the first enabled camera tagged MainCamera.
    /// </summary>
    public static Camera main
    {
        get
        {
            enabledOrder.RemoveAll(c => !c);
            return enabledOrder.LastOrDefault(c => c.on);
        }
    }

    void OnEnable()
    {
        enabledOrder.Remove(this);
        enabledOrder.Add(this);
    }
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float volume = 1;

    public bool isPlaying { get; private set; }
    /// <summary>
    /// Only sets the flag; no sound plays. isPlaying stays true until Pause or Stop, whereas Unity
    /// clears it when the clip ends.
    /// </summary>
    public void Play() => isPlaying = true;
    public void Pause() => isPlaying = false;
    public void UnPause() => isPlaying = true;
    public void Stop() => isPlaying = false;

    /// <summary>
    /// Only prints the clip name and volume, whereas Unity creates a temporary audio source to play
    /// the clip.
    /// </summary>
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) =>
        Console.WriteLine("PlayClip " + clip?.name + " volume " + volume.ToString(CultureInfo.InvariantCulture));
}

public class AudioClip : Object
{
}

public class Sprite : Object
{
}

public class ScriptableObject : Object
{
}

public class Texture : Object
{
    public int width { get; protected set; }
    public int height { get; protected set; }
}

public class Texture2D : Texture
{
    readonly Color[] pixels;

    public Texture2D(int width, int height)
    {
        this.width = width;
        this.height = height;
        pixels = new Color[width * height];
    }

    public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];

    public void SetPixel(int x, int y, Color color)
    {
        if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
    }

    public void Apply()
    {
    }

    /// <summary>
    /// Fills the area with transparent pixels instead of copying from the screen as Unity does.
    /// </summary>
    public void ReadPixels(Rect source, int destX, int destY)
    {
        for (int y = 0; y < (int)source.height; y++)
            for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.clear);
    }

    public byte[] EncodeToPNG()
    {
        var raw = new MemoryStream();
        for (int y = height - 1; y >= 0; y--)
        {
            raw.WriteByte(0);
            for (int x = 0; x < width; x++)
            {
                var c = pixels[y * width + x];
                foreach (var v in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255));
            }
        }
        var packed = new MemoryStream();
        using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
        var header = new byte[13];
        BinaryPrimitives.WriteInt32BigEndian(header, width);
        BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
        header[8] = 8;
        header[9] = 6;
        var png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        Chunk(png, "IHDR", header);
        Chunk(png, "IDAT", packed.ToArray());
        Chunk(png, "IEND", Array.Empty<byte>());
        return png.ToArray();
    }

    static void Chunk(Stream png, string type, byte[] data)
    {
        var body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
        var word = new byte[4];
        BinaryPrimitives.WriteInt32BigEndian(word, data.Length);
        png.Write(word);
        png.Write(body);
        uint crc = 0xFFFFFFFF;
        foreach (var b in body)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
        }
        BinaryPrimitives.WriteUInt32BigEndian(word, ~crc);
        png.Write(word);
    }
}

[AttributeUsage(AttributeTargets.Class)]
public class CreateAssetMenuAttribute : Attribute
{
    public string fileName { get; set; }
    public string menuName { get; set; }
}

[AttributeUsage(AttributeTargets.Field)]
public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute
{
}
