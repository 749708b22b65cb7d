// Stand-in for UnityEngine.MonoBehaviour: a script component; its coroutines are stepped by the host each frame.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return CoroutineScheduler.Start(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				CoroutineScheduler.Stop(routine);
			}
		}

		public void StopAllCoroutines()
		{
			CoroutineScheduler.StopAll(this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
