using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Base of the main model: builds and initializes the inner models, runs every frame's work
	/// on the main thread and runs actions scheduled for later.
	/// </summary>
	public abstract class AppMainModelBase
	{
		private class ScheduledAction
		{
			public float DueTime;
			public Action<object> Action;
			public object State;
		}

		private List<AppInnerModelBase> mInnerModels = new List<AppInnerModelBase>();
		private List<ScheduledAction> mScheduled = new List<ScheduledAction>();
		private bool mInitialized;

		protected AppMainModelBase()
		{
		}

		/// <summary>
		/// Runs InnerInitialize, which builds the inner models, then each inner model's
		/// InnerInitialize in the order the models were built. A second call does nothing.
		/// </summary>
		public void Initialize()
		{
			if (mInitialized)
			{
				return;
			}
			mInitialized = true;

			InnerInitialize();

			// Indexed loop: a model built while another initializes is initialized too.
			for (int i = 0; i < mInnerModels.Count; i++)
			{
				mInnerModels[i].InnerInitialize();
			}
		}

		/// <summary>
		/// Called by AppInnerModelBase's constructor.
		/// </summary>
		internal void AddInnerModel(AppInnerModelBase model)
		{
			mInnerModels.Add(model);
		}

		public virtual void InnerInitialize()
		{
		}

		/// <summary>
		/// Once per frame: runs the connection's queued callbacks on this thread, then the actions
		/// whose time has come, then UpdateDerived.
		/// </summary>
		public void Update()
		{
			AppMainModel main = this as AppMainModel;
			if (main != null && main.Connection != null)
			{
				main.Connection.Update();
			}

			RunDueActions();

			UpdateDerived();
		}

		public virtual void UpdateDerived()
		{
		}

		/// <summary>
		/// Runs action(state) on the main thread from Update, once delayMilliseconds have passed.
		/// </summary>
		public void SchedualAction(int delayMilliseconds, Action<object> action, object state)
		{
			ScheduledAction scheduled = new ScheduledAction();
			scheduled.DueTime = Time.realtimeSinceStartup + delayMilliseconds / 1000f;
			scheduled.Action = action;
			scheduled.State = state;
			mScheduled.Add(scheduled);
		}

		private void RunDueActions()
		{
			if (mScheduled.Count == 0)
			{
				return;
			}
			float now = Time.realtimeSinceStartup;
			// Due actions are taken out first, so an action may schedule another one.
			List<ScheduledAction> due = mScheduled.FindAll(x => x.DueTime <= now);
			if (due.Count == 0)
			{
				return;
			}
			mScheduled.RemoveAll(x => x.DueTime <= now);
			foreach (ScheduledAction scheduled in due)
			{
				if (scheduled.Action != null)
				{
					scheduled.Action(scheduled.State);
				}
			}
		}
	}
}
