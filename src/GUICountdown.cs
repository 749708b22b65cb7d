using System;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A label counting down to zero as m:ss (h:mm:ss from an hour up). Reaching zero raises
	/// CountdownEnded once; StopCountDown stops it without the event.
	/// </summary>
	public class GUICountdown : GUILabel
	{
		private bool mCounting;
		private float mEndTime;

		public GUICountdown(string name, PrivotiaApplicationBase app, GameFontInfo font) : base(app, name, string.Empty, font)
		{
		}

		public event EventHandler CountdownEnded;

		public void StartCountDown(TimeSpan time)
		{
			mEndTime = Time.realtimeSinceStartup + (float)time.TotalSeconds;
			mCounting = true;
			ShowRemaining();
		}

		public void StopCountDown()
		{
			mCounting = false;
		}

		protected override void Update()
		{
			base.Update();
			if (!mCounting)
			{
				return;
			}
			ShowRemaining();
			if (Time.realtimeSinceStartup >= mEndTime)
			{
				mCounting = false;
				if (CountdownEnded != null)
				{
					CountdownEnded(this, EventArgs.Empty);
				}
			}
		}

		private void ShowRemaining()
		{
			// Whole seconds rounded up, so 0:00 shows only when the time is over.
			double seconds = Math.Ceiling(Math.Max(0f, mEndTime - Time.realtimeSinceStartup));
			TimeSpan left = TimeSpan.FromSeconds(seconds);
			if (left.TotalHours >= 1)
			{
				Text = string.Format("{0}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
			}
			else
			{
				Text = string.Format("{0}:{1:00}", left.Minutes, left.Seconds);
			}
		}
	}
}
