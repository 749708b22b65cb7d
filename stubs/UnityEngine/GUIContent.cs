// Stand-in for UnityEngine.GUIContent: the text of a GUI element.
namespace UnityEngine
{
	public class GUIContent
	{
		public string text { get; set; }

		public GUIContent(string text)
		{
			this.text = text ?? "";
		}
	}
}
