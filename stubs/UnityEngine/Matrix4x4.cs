// Stand-in for UnityEngine.Matrix4x4: a 4x4 transform as GUI.matrix uses it (column vectors, p' = M p).
namespace UnityEngine
{
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		private float[] ToArray()
		{
			return new[] { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 };
		}

		private static Matrix4x4 FromArray(float[] a)
		{
			Matrix4x4 m;
			m.m00 = a[0]; m.m01 = a[1]; m.m02 = a[2]; m.m03 = a[3];
			m.m10 = a[4]; m.m11 = a[5]; m.m12 = a[6]; m.m13 = a[7];
			m.m20 = a[8]; m.m21 = a[9]; m.m22 = a[10]; m.m23 = a[11];
			m.m30 = a[12]; m.m31 = a[13]; m.m32 = a[14]; m.m33 = a[15];
			return m;
		}

		public static Matrix4x4 identity { get { return Scale(new Vector3(1f, 1f, 1f)); } }

		public static Matrix4x4 Scale(Vector3 v)
		{
			Matrix4x4 m = new Matrix4x4();
			m.m00 = v.x;
			m.m11 = v.y;
			m.m22 = v.z;
			m.m33 = 1f;
			return m;
		}

		// Translation * Rotation * Scale.
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			float x = q.x, y = q.y, z = q.z, w = q.w;
			Matrix4x4 m = new Matrix4x4();
			m.m00 = (1f - 2f * (y * y + z * z)) * s.x;
			m.m01 = 2f * (x * y - z * w) * s.y;
			m.m02 = 2f * (x * z + y * w) * s.z;
			m.m10 = 2f * (x * y + z * w) * s.x;
			m.m11 = (1f - 2f * (x * x + z * z)) * s.y;
			m.m12 = 2f * (y * z - x * w) * s.z;
			m.m20 = 2f * (x * z - y * w) * s.x;
			m.m21 = 2f * (y * z + x * w) * s.y;
			m.m22 = (1f - 2f * (x * x + y * y)) * s.z;
			m.m03 = pos.x;
			m.m13 = pos.y;
			m.m23 = pos.z;
			m.m33 = 1f;
			return m;
		}

		public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			float[] a = lhs.ToArray(), b = rhs.ToArray(), r = new float[16];
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					for (int k = 0; k < 4; k++)
					{
						r[i * 4 + j] += a[i * 4 + k] * b[k * 4 + j];
					}
				}
			}
			return FromArray(r);
		}

		public Vector3 MultiplyPoint(Vector3 p)
		{
			float w = m30 * p.x + m31 * p.y + m32 * p.z + m33;
			// A w of zero is treated as one here, while Unity divides by it anyway and gives
			// infinities or NaN.
			if (w == 0f)
			{
				w = 1f;
			}
			return new Vector3((m00 * p.x + m01 * p.y + m02 * p.z + m03) / w,
				(m10 * p.x + m11 * p.y + m12 * p.z + m13) / w,
				(m20 * p.x + m21 * p.y + m22 * p.z + m23) / w);
		}

		// Gauss-Jordan elimination; a singular matrix gives all zeros, as in Unity.
		public Matrix4x4 inverse
		{
			get
			{
				float[] a = ToArray(), r = identity.ToArray();
				for (int c = 0; c < 4; c++)
				{
					int pivot = c;
					for (int row = c + 1; row < 4; row++)
					{
						if (System.Math.Abs(a[row * 4 + c]) > System.Math.Abs(a[pivot * 4 + c]))
						{
							pivot = row;
						}
					}
					if (a[pivot * 4 + c] == 0f)
					{
						return new Matrix4x4();
					}
					for (int j = 0; j < 4; j++)
					{
						float t = a[c * 4 + j]; a[c * 4 + j] = a[pivot * 4 + j]; a[pivot * 4 + j] = t;
						t = r[c * 4 + j]; r[c * 4 + j] = r[pivot * 4 + j]; r[pivot * 4 + j] = t;
					}
					float d = a[c * 4 + c];
					for (int j = 0; j < 4; j++)
					{
						a[c * 4 + j] /= d;
						r[c * 4 + j] /= d;
					}
					for (int row = 0; row < 4; row++)
					{
						float f = a[row * 4 + c];
						if (row == c || f == 0f)
						{
							continue;
						}
						for (int j = 0; j < 4; j++)
						{
							a[row * 4 + j] -= f * a[c * 4 + j];
							r[row * 4 + j] -= f * r[c * 4 + j];
						}
					}
				}
				return FromArray(r);
			}
		}
	}
}
