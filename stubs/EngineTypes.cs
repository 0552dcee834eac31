// Stand-in for the game engine's value types and static services: Vector3, Quaternion, Matrix4x4,
// Color, Rect, Mathf, Random, Time, Input, PlayerPrefs, Application, Screen, Debug and the
// script attributes. Plain code written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d){ return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static float Dot(Vector3 a, Vector3 b){ return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance(Vector3 a, Vector3 b){ return (a - b).magnitude; }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w){ this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion Axis(float angle, float ax, float ay){
			float s = (float)Math.Sin(angle / 2);
			return new Quaternion(ax * s, ay * s, 0, (float)Math.Cos(angle / 2));
		}

		/// <summary>Turns forward to the direction with the world up kept up: yaw, then pitch.</summary>
		public static Quaternion LookRotation(Vector3 forward){
			Vector3 f = forward.normalized;
			if(f.magnitude == 0) return identity;
			float yaw = (float)Math.Atan2(f.x, f.z);
			float pitch = (float)-Math.Asin(Math.Clamp(f.y, -1f, 1f));
			return Axis(yaw, 0, 1) * Axis(pitch, 1, 0);
		}

		public static Quaternion Inverse(Quaternion q){ return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t){
			t = Mathf.Clamp01(t);
			float sign = Dot(a, b) < 0 ? -1 : 1;
			return Normalize(new Quaternion(a.x + (b.x * sign - a.x) * t, a.y + (b.y * sign - a.y) * t,
				a.z + (b.z * sign - a.z) * t, a.w + (b.w * sign - a.w) * t));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t){
			t = Mathf.Clamp01(t);
			float dot = Dot(a, b), sign = 1;
			if(dot < 0){ dot = -dot; sign = -1; }
			if(dot > 0.9995f) return Lerp(a, b, t);
			double angle = Math.Acos(dot);
			float wa = (float)(Math.Sin((1 - t) * angle) / Math.Sin(angle));
			float wb = (float)(Math.Sin(t * angle) / Math.Sin(angle)) * sign;
			return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		}

		static float Dot(Quaternion a, Quaternion b){ return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		static Quaternion Normalize(Quaternion q){
			float m = (float)Math.Sqrt(Dot(q, q));
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v){
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Matrix4x4 {
		Vector3 position, scale;
		Quaternion rotation;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s){
			return new Matrix4x4{ position = pos, rotation = q, scale = s };
		}

		public Vector3 MultiplyPoint(Vector3 p){
			return position + rotation * new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a){ this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public static Color Lerp(Color a, Color b, float t){
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public static Color operator *(Color c, float d){ return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height){ this.x = x; this.y = y; this.width = width; this.height = height; }

		public static bool operator ==(Rect a, Rect b){ return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b){ return !(a == b); }
		public override bool Equals(object o){ return o is Rect r && this == r; }
		public override int GetHashCode(){ return (x, y, width, height).GetHashCode(); }
	}

	public static class Mathf {
		public static float Clamp01(float v){ return v < 0 ? 0 : v > 1 ? 1 : v; }
		public static float Pow(float f, float p){ return (float)Math.Pow(f, p); }
		public static float Sin(float f){ return (float)Math.Sin(f); }
	}

	public static class Random {
		/// <summary>
		/// This stub starts from seed 0, so every run draws the same numbers, while Unity seeds its
		/// generator differently at each start.
		/// </summary>
		static System.Random random = new System.Random(0);

		/// <summary>Restarts the sequence, so a run can be repeated.</summary>
		public static int seed { set { random = new System.Random(value); } }

		/// <summary>min included, max excluded.</summary>
		public static int Range(int min, int max){ return max <= min ? min : random.Next(min, max); }

		/// <summary>Both ends included.</summary>
		public static float Range(float min, float max){ return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input {
		/// <summary>
		/// Any button name is looked up in the host's held buttons. Unity throws an
		/// ArgumentException for a name that is not set up in its input settings.
		/// </summary>
		public static bool GetButton(string buttonName){ return Host.buttons.Contains(buttonName); }
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key){ return values.ContainsKey(key); }
		public static int GetInt(string key){ return values.TryGetValue(key, out var v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value){ values[key] = value; }
		public static string GetString(string key){ return values.TryGetValue(key, out var v) && v is string s ? s : ""; }
		public static void SetString(string key, string value){ values[key] = value; }
		/// <summary>
		/// Save does nothing here and the values live only in memory, so none outlive the process,
		/// while Unity writes them to the platform's storage.
		/// </summary>
		public static void Save(){ }
	}

	public enum SystemLanguage { English, Japanese }

	public static class Application {
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// <summary>The last URL opened, kept for the host.</summary>
		public static string openedURL;

		public static void OpenURL(string url){
			Console.WriteLine("open URL: " + url);
			openedURL = url;
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed and writable here, so tests can change them. In Unity the size comes from the
		/// device, and width and height are read-only properties.
		/// </summary>
		public static int width = 640;
		public static int height = 1136;
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine(message); }

		public static void LogError(object message){
			Console.WriteLine("error: " + message);
			Host.Errors.Add(message.ToString());
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type type){ this.type = type; }
	}

	public class ExecuteInEditMode : Attribute { }

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName){ }
	}
}
