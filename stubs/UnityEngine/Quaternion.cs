// Stand-in for UnityEngine.Quaternion: a rotation (x, y, z, w).
namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// A rotation of angle degrees about the z axis (the only axis a 2D GUI turns about).
		public static Quaternion Euler(float x, float y, float z)
		{
			double half = z * System.Math.PI / 360.0;
			return new Quaternion(0f, 0f, (float)System.Math.Sin(half), (float)System.Math.Cos(half));
		}
	}
}
