// Stand-in for UnityEngine.Font: a named placeholder; text is measured from the font size alone.
namespace UnityEngine
{
	public class Font : EngineObject
	{
	}
}
