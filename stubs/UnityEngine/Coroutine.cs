// Stand-in for UnityEngine.YieldInstruction, Coroutine, WaitForSeconds and the engine's coroutine scheduler.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float Seconds;

		public WaitForSeconds(float seconds)
		{
			Seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour Owner;
		internal readonly Stack<IEnumerator> Routines = new Stack<IEnumerator>();
		internal object Waiting;
		internal float WaitUntil;
		internal bool Finished;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Owner = owner;
			Routines.Push(routine);
		}

		// Runs the routine until it yields something not yet ready; returns false once it has ended.
		internal bool Step()
		{
			while (!Finished)
			{
				if (!Ready())
				{
					return true;
				}
				Waiting = null;
				IEnumerator top = Routines.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (System.Exception e)
				{
					Debug.LogException(e);
					Finished = true;
					return false;
				}
				if (!more)
				{
					Routines.Pop();
					if (Routines.Count == 0)
					{
						Finished = true;
						return false;
					}
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator)
				{
					Routines.Push((IEnumerator)yielded);
					continue;
				}
				Waiting = yielded;
				if (yielded is WaitForSeconds)
				{
					WaitUntil = Time.time + ((WaitForSeconds)yielded).Seconds;
				}
				// A plain yield (null or any other value) resumes on the next frame.
				return true;
			}
			return false;
		}

		private bool Ready()
		{
			if (Waiting == null)
			{
				return true;
			}
			if (Waiting is WWW)
			{
				return ((WWW)Waiting).isDone;
			}
			if (Waiting is Coroutine)
			{
				return ((Coroutine)Waiting).Finished;
			}
			if (Waiting is WaitForSeconds)
			{
				return Time.time >= WaitUntil;
			}
			return true;
		}
	}

	internal static class CoroutineScheduler
	{
		private static readonly List<Coroutine> mRunning = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			// As in Unity, the routine runs at once up to its first yield.
			if (c.Step())
			{
				mRunning.Add(c);
			}
			return c;
		}

		internal static void Stop(Coroutine c)
		{
			c.Finished = true;
			mRunning.Remove(c);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in mRunning.ToArray())
			{
				if (c.Owner == owner)
				{
					Stop(c);
				}
			}
		}

		// Resumes every coroutine whose wait is over; a plain yield resumes once per frame.
		internal static void StepAll()
		{
			// Coroutines started during this step wait for the next frame.
			Coroutine[] current = mRunning.ToArray();
			foreach (Coroutine c in current)
			{
				if (c.Finished)
				{
					mRunning.Remove(c);
					continue;
				}
				c.Waiting = WaitAgain(c.Waiting);
				if (!c.Step())
				{
					mRunning.Remove(c);
				}
			}
		}

		internal static int Count
		{
			get { return mRunning.Count; }
		}

		// A null (or other plain) yield has now waited its one frame.
		private static object WaitAgain(object waiting)
		{
			if (waiting is WWW || waiting is Coroutine || waiting is WaitForSeconds)
			{
				return waiting;
			}
			return null;
		}
	}
}
