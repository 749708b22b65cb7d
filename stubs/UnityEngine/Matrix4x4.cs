// Stand-in for UnityEngine.Matrix4x4: a 4x4 transform, as GUI.matrix uses it (column vectors, p' = M p).
namespace UnityEngine
{
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1f;
				m.m11 = 1f;
				m.m22 = 1f;
				m.m33 = 1f;
				return m;
			}
		}

		public float this[int row, int column]
		{
			get
			{
				switch (row * 4 + column)
				{
					case 0: return m00; case 1: return m01; case 2: return m02; case 3: return m03;
					case 4: return m10; case 5: return m11; case 6: return m12; case 7: return m13;
					case 8: return m20; case 9: return m21; case 10: return m22; case 11: return m23;
					case 12: return m30; case 13: return m31; case 14: return m32; case 15: return m33;
				}
				throw new System.IndexOutOfRangeException();
			}
			set
			{
				switch (row * 4 + column)
				{
					case 0: m00 = value; break; case 1: m01 = value; break; case 2: m02 = value; break; case 3: m03 = value; break;
					case 4: m10 = value; break; case 5: m11 = value; break; case 6: m12 = value; break; case 7: m13 = value; break;
					case 8: m20 = value; break; case 9: m21 = value; break; case 10: m22 = value; break; case 11: m23 = value; break;
					case 12: m30 = value; break; case 13: m31 = value; break; case 14: m32 = value; break; case 15: m33 = value; break;
					default: throw new System.IndexOutOfRangeException();
				}
			}
		}

		public static Matrix4x4 Scale(Vector3 vector)
		{
			Matrix4x4 m = new Matrix4x4();
			m.m00 = vector.x;
			m.m11 = vector.y;
			m.m22 = vector.z;
			m.m33 = 1f;
			return m;
		}

		public static Matrix4x4 Translate(Vector3 vector)
		{
			Matrix4x4 m = identity;
			m.m03 = vector.x;
			m.m13 = vector.y;
			m.m23 = vector.z;
			return m;
		}

		// Translation * Rotation * Scale.
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			float x = q.x, y = q.y, z = q.z, w = q.w;
			Matrix4x4 m = new Matrix4x4();
			m.m00 = (1f - 2f * (y * y + z * z)) * s.x;
			m.m01 = (2f * (x * y - z * w)) * s.y;
			m.m02 = (2f * (x * z + y * w)) * s.z;
			m.m10 = (2f * (x * y + z * w)) * s.x;
			m.m11 = (1f - 2f * (x * x + z * z)) * s.y;
			m.m12 = (2f * (y * z - x * w)) * s.z;
			m.m20 = (2f * (x * z - y * w)) * s.x;
			m.m21 = (2f * (y * z + x * w)) * s.y;
			m.m22 = (1f - 2f * (x * x + y * y)) * s.z;
			m.m03 = pos.x;
			m.m13 = pos.y;
			m.m23 = pos.z;
			m.m33 = 1f;
			return m;
		}

		public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			Matrix4x4 r = new Matrix4x4();
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					float sum = 0f;
					for (int k = 0; k < 4; k++)
					{
						sum += lhs[i, k] * rhs[k, j];
					}
					r[i, j] = sum;
				}
			}
			return r;
		}

		public Vector3 MultiplyPoint(Vector3 p)
		{
			float x = m00 * p.x + m01 * p.y + m02 * p.z + m03;
			float y = m10 * p.x + m11 * p.y + m12 * p.z + m13;
			float z = m20 * p.x + m21 * p.y + m22 * p.z + m23;
			float w = m30 * p.x + m31 * p.y + m32 * p.z + m33;
			if (w != 0f && w != 1f)
			{
				x /= w;
				y /= w;
				z /= w;
			}
			return new Vector3(x, y, z);
		}

		public Vector3 MultiplyPoint3x4(Vector3 p)
		{
			return new Vector3(m00 * p.x + m01 * p.y + m02 * p.z + m03,
				m10 * p.x + m11 * p.y + m12 * p.z + m13,
				m20 * p.x + m21 * p.y + m22 * p.z + m23);
		}

		public Matrix4x4 inverse
		{
			get
			{
				// General 4x4 inverse by Gauss-Jordan elimination.
				float[,] a = new float[4, 8];
				for (int i = 0; i < 4; i++)
				{
					for (int j = 0; j < 4; j++)
					{
						a[i, j] = this[i, j];
					}
					a[i, i + 4] = 1f;
				}
				for (int c = 0; c < 4; c++)
				{
					int pivot = c;
					for (int r = c + 1; r < 4; r++)
					{
						if (System.Math.Abs(a[r, c]) > System.Math.Abs(a[pivot, c]))
						{
							pivot = r;
						}
					}
					if (a[pivot, c] == 0f)
					{
						return new Matrix4x4();
					}
					for (int j = 0; j < 8; j++)
					{
						float t = a[c, j];
						a[c, j] = a[pivot, j];
						a[pivot, j] = t;
					}
					float d = a[c, c];
					for (int j = 0; j < 8; j++)
					{
						a[c, j] /= d;
					}
					for (int r = 0; r < 4; r++)
					{
						if (r != c && a[r, c] != 0f)
						{
							float f = a[r, c];
							for (int j = 0; j < 8; j++)
							{
								a[r, j] -= f * a[c, j];
							}
						}
					}
				}
				Matrix4x4 m = new Matrix4x4();
				for (int i = 0; i < 4; i++)
				{
					for (int j = 0; j < 4; j++)
					{
						m[i, j] = a[i, j + 4];
					}
				}
				return m;
			}
		}

		public bool isIdentity { get { return this == identity; } }

		public static bool operator ==(Matrix4x4 a, Matrix4x4 b)
		{
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					if (a[i, j] != b[i, j])
					{
						return false;
					}
				}
			}
			return true;
		}

		public static bool operator !=(Matrix4x4 a, Matrix4x4 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Matrix4x4 && this == (Matrix4x4)other; }
		public override int GetHashCode() { return System.HashCode.Combine(m00, m11, m03, m13); }
	}
}
