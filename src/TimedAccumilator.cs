using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Accumulates frame time and fires once per interval, for work that need not run every frame.
	/// </summary>
	public class TimedAccumilator
	{
		private float mInterval;
		private float mAccumulated;

		public TimedAccumilator(float interval)
		{
			mInterval = interval;
		}

		/// <summary>
		/// Called once a frame. True on the frame the accumulated time reaches the interval; the
		/// time past the interval carries over, but a long frame fires only once.
		/// </summary>
		public bool Update()
		{
			mAccumulated += Time.deltaTime;
			if (mAccumulated < mInterval)
			{
				return false;
			}
			mAccumulated -= mInterval;
			if (mAccumulated >= mInterval)
			{
				mAccumulated = mInterval > 0f ? mAccumulated % mInterval : 0f;
			}
			return true;
		}
	}
}
