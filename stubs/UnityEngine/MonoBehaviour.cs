// Stand-in for UnityEngine.MonoBehaviour: a script component; its coroutines are stepped by the host each frame.
namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
		{
			return Coroutine.Start(routine);
		}
	}
}
