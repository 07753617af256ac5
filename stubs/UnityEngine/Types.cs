// Stand-in for the Unity engine (UnityEngine.dll): value types, time, input, log, screen and the
// application. Plain stand-in: Time moves a fixed step a frame, the platform is Android.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public override bool Equals(object o) { return o is Rect r && this == r; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode(); }
	}

	public struct Mathf
	{
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Random
	{
		static readonly System.Random s_Random = new System.Random();
		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/40 s, so Time.time after n frames is n/40; Unity's deltaTime is the measured
		/// length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 40; } }
		public static float time { get; private set; }
		internal static void Advance() { time += deltaTime; }
		internal static void Reset() { time = 0; }
	}

	public static class Debug
	{
		/// <summary>
		/// All three write to standard error, not to Unity's console or log.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720; Unity reports the real screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		internal static readonly System.Collections.Generic.HashSet<KeyCode> s_Keys = new System.Collections.Generic.HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }
		/// <summary>The host presses a key: it is down for the next frame.</summary>
		public static void Press(KeyCode key) { s_Keys.Add(key); }
	}

	public enum RuntimePlatform { Android = 11 }

	public static class Application
	{
		/// <summary>
		/// Always Android here, whatever the host runs on; Unity reports the platform the player
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; }
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(string name) { Player.LoadLevel(name); }
		/// <summary>
		/// Only logs the URL; Unity opens it with the system.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		/// <summary>The player's data folder: UNITY_DATA_PATH, default PlayerData in the working folder.</summary>
		public static string persistentDataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? System.IO.Path.GetFullPath("PlayerData");
		/// <summary>Asks the player to end; the host stops after the frame.</summary>
		public static void Quit() { Debug.Log("Application.Quit"); Player.QuitRequested = true; }
	}
}
