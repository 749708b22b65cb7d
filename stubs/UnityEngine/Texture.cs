// Stand-in for UnityEngine.Texture and Texture2D: blank placeholders that keep their name and size.
namespace UnityEngine
{
	public class Texture : EngineObject
	{
		protected int mWidth;
		protected int mHeight;

		public virtual int width { get { return mWidth; } set { mWidth = value; } }
		public virtual int height { get { return mHeight; } set { mHeight = value; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			mWidth = width;
			mHeight = height;
			name = "";
		}

		// Takes the size from a PNG or JPEG header; the pixels themselves are not kept.
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (!ImageSize.TryRead(data, out w, out h))
			{
				return false;
			}
			mWidth = w;
			mHeight = h;
			return true;
		}

		public void Apply()
		{
		}
	}

	internal static class ImageSize
	{
		internal static bool TryRead(byte[] data, out int width, out int height)
		{
			width = 0;
			height = 0;
			if (data == null)
			{
				return false;
			}
			// PNG: signature, then the IHDR chunk with big-endian width and height.
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47)
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				return true;
			}
			// JPEG: walk the segments to the first start-of-frame marker.
			if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < data.Length)
				{
					if (data[i] != 0xFF)
					{
						return false;
					}
					byte marker = data[i + 1];
					int length = (data[i + 2] << 8) | data[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						height = (data[i + 5] << 8) | data[i + 6];
						width = (data[i + 7] << 8) | data[i + 8];
						return true;
					}
					i += 2 + length;
				}
			}
			return false;
		}
	}
}
