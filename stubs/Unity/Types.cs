// Stand-in for Unity's small engine types: values, time, input, preferences, assets, audio, the browser and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Equality here is exact, field by field; Unity's == on Vector3 treats vectors within about
	/// 1e-5 of each other as equal.
	/// </summary>
	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public override string ToString() => string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color green => new Color(0, 1, 0, 1);
		public static Color red => new Color(1, 0, 0, 1);
		public override string ToString() => this == green ? "green" : this == red ? "red" : string.Format("rgba({0}, {1}, {2}, {3})", r, g, b, a);
	}

	public static class Mathf
	{
		public static int Abs(int value) => Math.Abs(value);
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Log("log: " + message);
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		private static (KeyCode key, int frame) pressed = (KeyCode.Escape, -1);

		// The player presses a key: it is down in the next frame only.
		public static void Press(KeyCode key) => pressed = (key, Engine.frame + 1);

		public static bool GetKeyDown(KeyCode key) => pressed == (key, Engine.frame);
	}

	// Kept in a file, as Unity keeps them on the device.
	public static class PlayerPrefs
	{
		private static string file;
		private static Dictionary<string, int> values = new Dictionary<string, int>();

		public static void Load(string path)
		{
			file = path;
			values = File.Exists(path) ? File.ReadLines(path).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) => values[key] = value;

		public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
	}

	public static class Application
	{
		// The browser's stand-in: it prints the address.
		public static void OpenURL(string url) => Engine.Log("browser: opens " + url);

		public static void Quit()
		{
			Engine.Log("application: quits");
			Engine.quit = true;
		}
	}

	// A blank placeholder image with a name.
	public class Sprite : Object
	{
		public Sprite(string name) => this.name = name;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class AudioClip : Object
	{
		public readonly float length;

		public AudioClip(string name, float length) => (this.name, this.length) = (name, length);
	}

	// Stand-in for the sound device: it logs what it was asked to play, and each pause and resume.
	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) => Engine.Log("audio: plays " + clip.name);

		public void Pause() => Engine.Log("audio: paused");

		public void UnPause() => Engine.Log("audio: playing");
	}

	// A real HTTP GET, started at once; HttpClient honours the http_proxy setting.
	public class WWW
	{
		private readonly Task<byte[]> request;

		public WWW(string url)
		{
			Engine.Log("www: GET " + url);
			request = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }.GetByteArrayAsync(url);
		}

		public byte[] bytes => request.IsCompletedSuccessfully ? request.Result : new byte[0];

		public string error => request.IsFaulted ? request.Exception.InnerException.Message : null;

		internal void Wait() => ((IAsyncResult)request).AsyncWaitHandle.WaitOne();
	}
}
