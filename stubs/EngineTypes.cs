// Stand-in for the game engine's services and plain components, not the engine itself: time, application,
// saved preferences, input, logging, textures, audio, rendering and physics, only as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { internal Type m_Type; public RequireComponent(Type type) { m_Type = type; } }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// Prints only the type, message and first stack-trace line to standard output, where Unity
		/// logs the exception with its full stack trace.
		/// </summary>
		public static void LogException(Exception e)
		{
			string[] stack = (e.StackTrace ?? "").Split('\n');
			Console.WriteLine(e.GetType().Name + ": " + e.Message + " " + stack[0].Trim());
		}
	}

	public static class Time
	{
		static float m_DeltaTime;
		public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : m_DeltaTime; } internal set { m_DeltaTime = value; } }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
		internal static void Reset() { m_DeltaTime = unscaledDeltaTime = time = 0f; frameCount = 0; timeScale = 1f; }
	}

	public enum SystemLanguage { Afrikaans, Arabic, Chinese, Czech, Danish, Dutch, English, Finnish, French, German, Greek, Hebrew, Hungarian, Indonesian, Italian, Japanese, Korean, Norwegian, Polish, Portuguese, Romanian, Russian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { Engine.RequestLevel(index); }
		public static void LoadLevel(string name) { Engine.RequestLevel(Engine.LevelIndex(name)); }
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage lang;
				CultureInfo c = CultureInfo.CurrentUICulture;
				while (!c.IsNeutralCulture && !c.Equals(CultureInfo.InvariantCulture)) c = c.Parent;
				return Enum.TryParse(c.EnglishName, out lang) ? lang : SystemLanguage.Unknown;
			}
		}
	}

	/// Kept in a file that survives runs: PLAYERPREFS_PATH, or .game.prefs in the user's home folder.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string path;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					Open(Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ??
						Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game.prefs"));
				return values;
			}
		}

		internal static void Open(string file)
		{
			path = file;
			values = new Dictionary<string, string>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
		}

		/// <summary>
		/// Each set writes the whole file at once, where Unity keeps changes in memory until Save
		/// is called or the application quits.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }
		static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value); }
		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save()
		{
			if (values == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in values) lines.Add(p.Key + "\t" + p.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public static class QualitySettings
	{
		internal const int defaultLevel = 1;
		static int level = defaultLevel;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 acceleration { get; set; }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		/// <summary>
		/// SetAxis is not part of Unity's Input; here an axis gives whatever was last set, or 0,
		/// and nothing reads a device.
		/// </summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		internal static void Reset() { axes.Clear(); acceleration = Vector3.zero; }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	/// Its "JPG" is the stand-in's own byte format: width, height, then the pixels' RGBA bytes.
	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		Color[] pixels;

		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		void Resize(int w, int h)
		{
			width = w; height = h;
			pixels = new Color[w * h];
			for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white;
		}
		/// <summary>
		/// Does nothing here, where Unity uploads the pixel changes to the GPU.
		/// </summary>
		public void Apply() { }

		public byte[] EncodeToJPG()
		{
			byte[] data = new byte[8 + pixels.Length * 4];
			BitConverter.GetBytes(width).CopyTo(data, 0);
			BitConverter.GetBytes(height).CopyTo(data, 4);
			for (int i = 0; i < pixels.Length; i++)
			{
				Color c = pixels[i];
				data[8 + i * 4] = (byte)Mathf.RoundToInt(c.r * 255); data[9 + i * 4] = (byte)Mathf.RoundToInt(c.g * 255);
				data[10 + i * 4] = (byte)Mathf.RoundToInt(c.b * 255); data[11 + i * 4] = (byte)Mathf.RoundToInt(c.a * 255);
			}
			return data;
		}

		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 8) return false;
			int w = BitConverter.ToInt32(data, 0), h = BitConverter.ToInt32(data, 4);
			if (w < 0 || h < 0 || data.Length != 8 + w * h * 4) return false;
			Resize(w, h);
			for (int i = 0; i < pixels.Length; i++)
				pixels[i] = new Color(data[8 + i * 4] / 255f, data[9 + i * 4] / 255f, data[10 + i * 4] / 255f, data[11 + i * 4] / 255f);
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		/// <summary>
		/// The pivot is dropped, unlike Unity, whose sprite keeps it.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f, volume = 1f;
		public bool loop, mute;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Nothing is heard and isPlaying stays true until Stop, where Unity's turns false when a
		/// clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		/// <summary>
		/// Copies only the color and name, where Unity copies every property of the source
		/// material.
		/// </summary>
		public Material(Material source) { color = source.color; name = source.name; }
	}

	public class Mesh : Object { }
	public class MeshFilter : Component { public Mesh sharedMesh; }

	/// Its materials are its own copies of the shared ones, made on first use, so painting them sticks to this renderer.
	public class MeshRenderer : Component
	{
		public Material[] sharedMaterials = new Material[0];
		Material[] own;
		public Material[] materials
		{
			get
			{
				if (own == null)
				{
					own = new Material[sharedMaterials.Length];
					for (int i = 0; i < own.Length; i++) own[i] = sharedMaterials[i] == null ? null : new Material(sharedMaterials[i]);
				}
				return own;
			}
		}
		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set { if (materials.Length == 0) own = new Material[1]; own[0] = value; }
		}
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	/// Plain physics: moves by its velocity each fixed step unless kinematic or frozen; nothing bounces or pushes.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		/// <summary>
		/// No gravity is applied and rotation freezes have no effect, unlike Unity's Rigidbody.
		/// </summary>
		internal void Step()
		{
			if (isKinematic) return;
			Vector3 move = velocity * Time.fixedDeltaTime;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) move.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) move.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) move.z = 0;
			transform.position += move;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}

	/// Its box is in world space, from its object's position and scale; rotation is ignored.
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		internal float[] Box()
		{
			Vector3 scale = Vector3.one;
			for (Transform t = transform; t != null; t = t.parent) scale = Vector3.Scale(scale, t.localScale);
			Vector3 c = transform.position + Vector3.Scale(center, scale), h = Vector3.Scale(size, scale) * 0.5f;
			h = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z));
			return new[] { c.x - h.x, c.y - h.y, c.z - h.z, c.x + h.x, c.y + h.y, c.z + h.z };
		}
	}

	public struct ContactPoint { public Collider otherCollider; }
	public class Collision { public ContactPoint[] contacts = new ContactPoint[0]; }

	/// Plain queries, no physics response: trigger and collision messages when boxes start or stop overlapping, and rays.
	public static class Physics
	{
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		// After the bodies move: two enabled boxes on active objects, not on the same Rigidbody, one of them on a Rigidbody.
		// A box that is destroyed or switched off while it overlaps gets no exit message, as in the engine.
		internal static void Step()
		{
			// Sends no Stay messages and no OnCollisionExit, where Unity sends both.
			List<BoxCollider> all = Engine.Find<BoxCollider>().FindAll(c => c.enabled);
			List<float[]> boxes = all.ConvertAll(c => c.Box());
			List<Rigidbody> bodies = all.ConvertAll(c => c.attachedRigidbody);
			int[] order = new int[all.Count];
			for (int i = 0; i < order.Length; i++) order[i] = i;
			Array.Sort(order, (x, y) => boxes[x][2].CompareTo(boxes[y][2]));
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int oi = 0; oi < order.Length; oi++)
				for (int oj = oi + 1; oj < order.Length && boxes[order[oj]][2] < boxes[order[oi]][5]; oj++)
				{
					int i = Math.Min(order[oi], order[oj]), j = Math.Max(order[oi], order[oj]);
					Collider a = all[i], b = all[j];
					if ((object)bodies[i] == bodies[j] || !Overlap(boxes[i], boxes[j])) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					if (touching.Remove(pair)) continue;
					if (a.isTrigger || b.isTrigger) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
					else { Send(a, "OnCollisionEnter", Hit(b)); Send(b, "OnCollisionEnter", Hit(a)); }
				}
			foreach (KeyValuePair<Collider, Collider> p in touching)
				if (all.Contains((BoxCollider)p.Key) && all.Contains((BoxCollider)p.Value) && (p.Key.isTrigger || p.Value.isTrigger))
				{
					Send(p.Key, "OnTriggerExit", p.Value);
					Send(p.Value, "OnTriggerExit", p.Key);
				}
			touching = now;
		}

		internal static void Reset() { touching.Clear(); }

		static bool Overlap(float[] a, float[] b)
		{
			for (int k = 0; k < 3; k++) if (a[k] >= b[k + 3] || b[k] >= a[k + 3]) return false;
			return true;
		}

		static Collision Hit(Collider other) { return new Collision { contacts = new[] { new ContactPoint { otherCollider = other } } }; }

		static void Send(Collider to, string message, object arg)
		{
			foreach (MonoBehaviour mb in to.GetComponents<MonoBehaviour>())
				if (mb.awoken && !mb.destroyed) Engine.Send(mb, message, arg);
		}

		/// The nearest solid box along the ray within maxDistance, on a layer of the mask, that the ray does not start inside.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			// Only distance is filled in; Unity's hit also gives the point, normal and collider.
			hit = new RaycastHit { distance = float.MaxValue };
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			foreach (BoxCollider c in Engine.Find<BoxCollider>())
			{
				if (!c.enabled || c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float[] box = c.Box();
				float near = float.MinValue, far = float.MaxValue;
				for (int k = 0; k < 3 && near <= far; k++)
				{
					if (d[k] == 0) { if (o[k] < box[k] || o[k] > box[k + 3]) far = float.MinValue; continue; }
					float t1 = (box[k] - o[k]) / d[k], t2 = (box[k + 3] - o[k]) / d[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near >= 0 && near <= maxDistance && near < hit.distance) hit.distance = near;
			}
			return hit.distance <= maxDistance;
		}
	}
}
