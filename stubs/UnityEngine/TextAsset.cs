// Stand-in for UnityEngine.TextAsset: a text or binary file from the Resources folder.
namespace UnityEngine
{
	public class TextAsset : EngineObject
	{
		private readonly byte[] mBytes;

		public TextAsset(string text)
		{
			mBytes = System.Text.Encoding.UTF8.GetBytes(text ?? "");
			name = "";
		}

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			mBytes = bytes;
		}

		public string text
		{
			get
			{
				// A UTF-8 byte order mark is not part of the text.
				int skip = mBytes.Length >= 3 && mBytes[0] == 0xEF && mBytes[1] == 0xBB && mBytes[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(mBytes, skip, mBytes.Length - skip);
			}
		}

		public byte[] bytes { get { return mBytes; } }

		public override string ToString()
		{
			return text;
		}
	}
}
