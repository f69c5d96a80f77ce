// Stand-in for the Unity engine (not Unity): Application, Resources, audio, and the device parts
// the scripts query. Rendering is not rebuilt: Camera, Renderer, Material, Texture2D and GUI keep
// what the scripts set, and images are blank PNGs of the right size.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { Android, IPhonePlayer }

	public enum SystemLanguage { English, French, German, Italian, Spanish, Unknown }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get; internal set; }
		/// <summary>The device's language: English unless set.</summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		/// <summary>The folder named by GAME_DATA, else save/ under the working folder.</summary>
		public static string persistentDataPath
		{
			get {
				string path = Environment.GetEnvironmentVariable("GAME_DATA");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Directory.GetCurrentDirectory(), "save");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Player.quit = true;
		}

		public static AsyncOperation LoadLevelAsync(string levelName) { return Player.LoadLevel(levelName); }

		public static void CaptureScreenshot(string fileName)
		{
			File.WriteAllBytes(Path.Combine(persistentDataPath, fileName), new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false).EncodeToPNG());
		}
	}

	public static class Resources
	{
		/// <summary>A TextAsset from Resources/path.txt, a ScriptableObject from Resources/path.json.</summary>
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (type == typeof(TextAsset))
				return File.Exists(file + ".txt") ? new TextAsset(File.ReadAllText(file + ".txt")) : null;
			if (!typeof(ScriptableObject).IsAssignableFrom(type) || !File.Exists(file + ".json"))
				return null;
			Object asset = (Object)JsonSerializer.Deserialize(File.ReadAllText(file + ".json"), type, new JsonSerializerOptions { IncludeFields = true });
			asset.name = Path.GetFileName(path);
			return asset;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class SystemInfo
	{
		/// <summary>A device value: 2048 unless set.</summary>
		public static int maxTextureSize = 2048;
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	// ---------------------------------------------------------------------------
	// Audio: sources keep their state; clips are silent placeholders with a length.

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public bool loop;
		public AudioRolloffMode rolloffMode;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public float spread;
		public float pan;

		bool playing;
		float playedFor;
		float startedAt;
		AudioClip oneShot;
		float oneShotEnd;

		bool clipPlaying { get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); } }

		public bool isPlaying { get { return clipPlaying || (oneShot != null && Time.time < oneShotEnd); } }

		internal AudioClip playingClip { get { return clipPlaying ? clip : oneShot; } }

		public void Play()
		{
			startedAt = Time.time - playedFor;
			playedFor = 0f;
			playing = clip != null;
		}

		public void Pause()
		{
			playedFor = clipPlaying ? Time.time - startedAt : 0f;
			playing = false;
		}

		public void Stop()
		{
			playing = false;
			playedFor = 0f;
			oneShot = null;
		}

		public void PlayOneShot(AudioClip oneShotClip)
		{
			oneShot = oneShotClip;
			oneShotEnd = Time.time + oneShotClip.length;
		}
	}

	// ---------------------------------------------------------------------------
	// Rendering stand-ins

	public class Camera : Behaviour
	{
		public float depth;

		/// <summary>World units are pixels from the screen's centre.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x + Screen.width / 2f, position.y + Screen.height / 2f, position.z);
		}
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
	}

	public class SkinnedMeshRenderer : Renderer { }

	public enum TextureFormat { RGB24, ARGB32 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		readonly byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>Copies from the screen, which is blank here.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			Array.Clear(pixels, 0, pixels.Length);
		}

		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = 0; y < height; y++) {
					z.WriteByte(0);
					z.Write(pixels, y * width * 3, width * 3);
				}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			BigEndian(header, 0, width);
			BigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 2;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] b = new byte[12 + data.Length];
			BigEndian(b, 0, data.Length);
			for (int i = 0; i < 4; i++)
				b[4 + i] = (byte)type[i];
			data.CopyTo(b, 8);
			uint crc = 0xffffffff;
			for (int i = 4; i < 8 + data.Length; i++) {
				crc ^= b[i];
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			BigEndian(b, 8 + data.Length, (int)~crc);
			s.Write(b, 0, b.Length);
		}
	}

	public class GUIText : Behaviour { }

	public static class GUI
	{
		/// <summary>The labels drawn in the last frame, with their colour.</summary>
		public static readonly List<string> labels = new List<string>();
		public static Color color = Color.white;

		public static void Label(Rect position, string text) { labels.Add(text + " (" + ColorName(color) + ")"); }

		static string ColorName(Color c)
		{
			foreach (KeyValuePair<string, Color> known in new Dictionary<string, Color> { { "red", Color.red }, { "yellow", Color.yellow }, { "green", Color.green }, { "white", Color.white } })
				if (known.Value.Equals(c))
					return known.Key;
			return c.ToString();
		}
		public static string TextField(Rect position, string text) { return text; }
		public static void DragWindow() { }
	}

	// ---------------------------------------------------------------------------
	// The device's Java side: an object answers with the value set for a member, else a new object or 0.

	public class AndroidJavaObject : IDisposable
	{
		/// <summary>Answers by member name, as a device would give them.</summary>
		public static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		static T Answer<T>(string member)
		{
			object v;
			if (values.TryGetValue(member, out v))
				return (T)v;
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(member);
			return default(T);
		}

		public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName); }
		public T Get<T>(string fieldName) { return Answer<T>(fieldName); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName); }

		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
