// Stand-in for UnityEngine's value types and maths helpers (Vector2, Vector3, Quaternion, Color, Mathf,
// Random, LayerMask): only the members the scripts use.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public override string ToString () => "(" + x.ToString ("0.00") + ", " + y.ToString ("0.00") + ", " + z.ToString ("0.00") + ")";
	}

	public struct Quaternion
	{
		/// <summary>
		/// This struct holds no values. Unity's identity is the rotation (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity => new Quaternion ();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color (1, 0, 0);
		public static Color green => new Color (0, 1, 0);
		public static Color blue => new Color (0, 0, 1);
		public static Color white => new Color (1, 1, 1);
		public static Color yellow => new Color (1, 0.92f, 0.016f);
	}

	public static class Mathf
	{
		public static float Sqrt (float f) => (float)System.Math.Sqrt (f);
		public static float Lerp (float a, float b, float t) => a + (b - a) * System.Math.Clamp (t, 0, 1);
	}

	public static class Random
	{
		/// <summary>
		/// This generator is separate from System.Random's global state. It is seeded differently
		/// on each run, so the same seed cannot repeat a run.
		/// </summary>
		static readonly System.Random random = new System.Random ();
		/// <summary>An int from min to max - 1, as Unity's int overload: min when they are equal, and
		/// the two swapped when min is the greater.</summary>
		public static int Range (int min, int max) => min <= max ? random.Next (min, max) : random.Next (max + 1, min + 1);
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int (LayerMask mask) => mask.value;
		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
	}
}
