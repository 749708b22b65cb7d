// Stand-in for UnityEngine.GUIContent: text and/or image of a GUI element.
namespace UnityEngine
{
	public class GUIContent
	{
		public string text { get; set; }
		public Texture image { get; set; }
		public string tooltip { get; set; }

		public static GUIContent none { get { return new GUIContent(""); } }

		public GUIContent()
			: this("", null)
		{
		}

		public GUIContent(string text)
			: this(text, null)
		{
		}

		public GUIContent(Texture image)
			: this("", image)
		{
		}

		public GUIContent(string text, Texture image)
		{
			this.text = text ?? "";
			this.image = image;
			tooltip = "";
		}

		public GUIContent(GUIContent src)
			: this(src.text, src.image)
		{
			tooltip = src.tooltip;
		}
	}
}
