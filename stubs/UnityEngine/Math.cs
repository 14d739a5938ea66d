// Stand-in for the Unity engine: vectors, rotations, colours, time, input and random numbers.
// The 3D math is handed on to System.Numerics.
using System;
using System.Collections.Generic;
using Numerics = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(Numerics.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal Numerics.Vector3 N => new Numerics.Vector3(x, y, z);

		public static Vector3 zero => new Vector3();
		public float magnitude => N.Length();

		public static float Distance(Vector3 a, Vector3 b) => Numerics.Vector3.Distance(a.N, b.N);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.N - b.N);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.N * d);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	/// <summary>Euler angles in degrees, applied Z, then X, then Y, as Unity does.</summary>
	public struct Quaternion {
		const float degrees = 180f / MathF.PI;
		internal Numerics.Quaternion q;

		internal Quaternion(Numerics.Quaternion q) {
			this.q = q;
		}

		public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

		internal static Quaternion Euler(Vector3 angles) =>
			new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(angles.y / degrees, angles.x / degrees, angles.z / degrees));

		public Vector3 eulerAngles {
			get {
				float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1f, 1f));
				float y = MathF.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				float z = MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3(Wrap(x * degrees), Wrap(y * degrees), Wrap(z * degrees));
			}
			set => q = Euler(value).q;
		}

		static float Wrap(float angle) => (angle % 360 + 360) % 360;

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(Numerics.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0f, 1f)));

		public static Quaternion LookRotation(Vector3 forward) {
			if (forward.magnitude == 0) return identity;
			float yaw = MathF.Atan2(forward.x, forward.z);
			float pitch = -MathF.Asin(forward.y / forward.magnitude);
			return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(yaw, pitch, 0));
		}
	}

	public readonly record struct Color(float r, float g, float b, float a) {
		public static Color red => new Color(1, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
	}

	public static class Time {
		/// <summary>
		/// Always the fixed 0.02 s frame of Engine, whereas Unity's deltaTime varies from frame to
		/// frame.
		/// </summary>
		public static float deltaTime => Engine.frameTime;
		public static float time => (float)Engine.now;
	}

	public static class Input {
		/// <summary>The host's part: the axes and mouse buttons that it holds.</summary>
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly bool[] mouseButtons = new bool[3];

		/// <summary>
		/// An axis never set gives 0 here, whereas Unity throws an ArgumentException for an axis
		/// name not set up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetMouseButton(int button) => mouseButtons[button];
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>Whole numbers from min up to max, max excluded.</summary>
		public static int Range(int min, int max) => random.Next(min, max);

		/// <summary>From min to max, both included.</summary>
		public static float Range(float min, float max) => min + (max - min) * (random.Next((1 << 24) + 1) / (float)(1 << 24));
	}
}
