// Stand-in for UnityEngine.Coroutine and the engine's coroutine scheduler: a coroutine runs at once to its
// first yield, then resumes on each step (once a frame); a yielded WWW is waited for, a yielded IEnumerator
// runs as a nested coroutine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		private static readonly List<Coroutine> mRunning = new List<Coroutine>();
		private readonly Stack<IEnumerator> mRoutines = new Stack<IEnumerator>();
		private WWW mWaiting;

		private Coroutine(IEnumerator routine)
		{
			mRoutines.Push(routine);
		}

		internal static Coroutine Start(IEnumerator routine)
		{
			Coroutine c = new Coroutine(routine);
			if (c.Step())
			{
				mRunning.Add(c);
			}
			return c;
		}

		// Steps the coroutines running before this call; those started during it wait for the next one.
		internal static void StepAll()
		{
			foreach (Coroutine c in mRunning.ToArray())
			{
				if (!c.Step())
				{
					mRunning.Remove(c);
				}
			}
		}

		// Runs until the routine yields; false once it has ended (or thrown, which is logged).
		private bool Step()
		{
			if (mWaiting != null && !mWaiting.isDone)
			{
				return true;
			}
			mWaiting = null;
			while (mRoutines.Count > 0)
			{
				IEnumerator top = mRoutines.Peek();
				try
				{
					if (!top.MoveNext())
					{
						mRoutines.Pop();
						continue;
					}
				}
				catch (System.Exception e)
				{
					Debug.LogException(e);
					return false;
				}
				if (top.Current is IEnumerator)
				{
					mRoutines.Push((IEnumerator)top.Current);
					continue;
				}
				mWaiting = top.Current as WWW;
				return true;
			}
			return false;
		}
	}
}
