/*
 * Lets any thread queue callbacks with Post into a concurrent queue, which Update drains on
 * whichever thread calls it. The thread executer is created on first use of Executer.
 */
using System;
using System.Collections.Concurrent;

namespace AssemblyCSharp
{
	public abstract class ThreadedConnection: AbstractConnectionBase
	{
		private	 IThreadExecuter mExecuter;
		public abstract IThreadExecuter GetThreadExecuter();

		private class TaskInfo
		{
			public Action<object> callback;
			public Object State;
		}

		ConcurrentQueue<TaskInfo> mToInvoke=new ConcurrentQueue<TaskInfo>();

		public ThreadedConnection ()
		{

		}

		protected void Post(Action<object> callback, Object state)
		{
			TaskInfo task=new TaskInfo();
			task.callback=callback;
			task.State=state;
			mToInvoke.Enqueue(task);
		}
		protected IThreadExecuter Executer {
			get {
				if(mExecuter==null )
				{
					mExecuter=GetThreadExecuter();
				}
				return mExecuter;
			}
		}
		public override void Update ()
		{
			int c=10;
			TaskInfo task=null;
			// c counts down from 10 and the test is c>=0, so one Update runs at most 11 callbacks
			// and the rest wait for later calls.
			while(c>=0 && mToInvoke.TryDequeue(out task))
			{
				c--;
				if(task.callback!=null)
				{
					task.callback(task.State);
				}
			}
		}
	}
}
