// Stand-in for UnityEngine.Font: a named placeholder; text is measured from the font size alone.
namespace UnityEngine
{
	public class Font : EngineObject
	{
		public Font()
		{
			name = "";
		}

		public Font(string name)
		{
			this.name = name;
		}

		// The size used when a style gives none.
		public int fontSize { get { return 14; } }
	}
}
