// Stand-in for UnityEngine.Rect: a rectangle in GUI space (y grows downwards).
namespace UnityEngine
{
	public struct Rect
	{
		private float mX;
		private float mY;
		private float mWidth;
		private float mHeight;

		public Rect(float x, float y, float width, float height)
		{
			mX = x;
			mY = y;
			mWidth = width;
			mHeight = height;
		}

		public float x { get { return mX; } set { mX = value; } }
		public float y { get { return mY; } set { mY = value; } }
		public float width { get { return mWidth; } set { mWidth = value; } }
		public float height { get { return mHeight; } set { mHeight = value; } }

		public Vector2 position
		{
			get { return new Vector2(mX, mY); }
			set { mX = value.x; mY = value.y; }
		}

		public Vector2 size
		{
			get { return new Vector2(mWidth, mHeight); }
			set { mWidth = value.x; mHeight = value.y; }
		}

		// Setting a min edge keeps the opposite edge where it is, as in Unity.
		public float xMin
		{
			get { return mX; }
			set { float max = xMax; mX = value; mWidth = max - mX; }
		}

		public float yMin
		{
			get { return mY; }
			set { float max = yMax; mY = value; mHeight = max - mY; }
		}

		public float xMax
		{
			get { return mX + mWidth; }
			set { mWidth = value - mX; }
		}

		public float yMax
		{
			get { return mY + mHeight; }
			set { mHeight = value - mY; }
		}

		public Vector2 center
		{
			get { return new Vector2(mX + mWidth / 2f, mY + mHeight / 2f); }
			set { mX = value.x - mWidth / 2f; mY = value.y - mHeight / 2f; }
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point)
		{
			return Contains(new Vector2(point.x, point.y));
		}

		public bool Overlaps(Rect other)
		{
			return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
		}

		public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
		{
			return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
		}

		public static bool operator ==(Rect a, Rect b)
		{
			return a.mX == b.mX && a.mY == b.mY && a.mWidth == b.mWidth && a.mHeight == b.mHeight;
		}

		public static bool operator !=(Rect a, Rect b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Rect && this == (Rect)other;
		}

		public override int GetHashCode()
		{
			return System.HashCode.Combine(mX, mY, mWidth, mHeight);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:0.##}, y:{1:0.##}, width:{2:0.##}, height:{3:0.##})", mX, mY, mWidth, mHeight);
		}
	}
}
