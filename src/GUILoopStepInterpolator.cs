/*
 * Replays a wrapped interpolator every step seconds and never reports ending.
 */
using System;

namespace AssemblyCSharp
{
	public class GUILoopStepInterpolator : IGameInterpolator
	{
		IGameInterpolator mBaseInterpolator;
		float mStep;
		public GUILoopStepInterpolator (IGameInterpolator baseInterpolator, float step)
		{
			mBaseInterpolator = baseInterpolator;
			mStep = step;
		}

		public double Interpolate (double time)
		{
			// Floor-based wrap into [0, step): with step 2, time 5 maps to 1 and −0.5 maps to 1.5.
			time -= Math.Floor( time / mStep ) * mStep;

			return mBaseInterpolator.Interpolate( time );
		}

		public bool HasEnded (double time)
		{
			return false;
		}
	}
}
