// Stand-in for UnityEngine.GUIStyle and GUIStyleState. Text is measured plainly: each character is half the
// font size wide and each line 1.2 times the font size high (default size 14).
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public TextClipping clipping;
		public GUIStyleState normal = new GUIStyleState();

		private int Size { get { return fontSize > 0 ? fontSize : 14; } }

		public float lineHeight { get { return Size * 1.2f; } }

		// The size of the text on one line per '\n', without wrapping.
		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = (content.text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				longest = System.Math.Max(longest, line.TrimEnd('\r').Length);
			}
			return new Vector2(longest * Size * 0.5f, lines.Length * lineHeight);
		}
	}
}
