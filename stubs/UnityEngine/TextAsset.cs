// Stand-in for UnityEngine.TextAsset: a text file from the Resources folder.
namespace UnityEngine
{
	public class TextAsset : EngineObject
	{
		public string text { get; internal set; }
	}
}
