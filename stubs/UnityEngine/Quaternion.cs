// Stand-in for UnityEngine.Quaternion: a rotation (x, y, z, w).
namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity { get { return Euler(0f, 0f, 0f); } }

		// A rotation of z degrees about the z axis (the only axis a 2D GUI turns about).
		public static Quaternion Euler(float x, float y, float z)
		{
			double half = z * System.Math.PI / 360.0;
			Quaternion q = new Quaternion();
			q.z = (float)System.Math.Sin(half);
			q.w = (float)System.Math.Cos(half);
			return q;
		}
	}
}
