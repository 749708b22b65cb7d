// Stand-in for UnityEngine.Component: a part of a GameObject.
namespace UnityEngine
{
	public class Component : EngineObject
	{
		public GameObject gameObject { get; internal set; }
	}
}
