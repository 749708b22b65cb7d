/*
 * Exponential ease-out: progress jumps early, then flattens toward 1.
 */
using System;

namespace AssemblyCSharp
{
	
	public class GUIClimaxInterpolator : GUIInterpolatorBase
	{
		
		public GUIClimaxInterpolator (float totalTime) : base( totalTime ) {
		}
		
		protected override double ModifyFactor (double time, double totalTime)
		{
			return (float)ExpoEaseOut(time , 0, 1, totalTime );
		}
		
        public static double ExpoEaseOut(double t, double b , double c, double d)
        {
            // The formula alone gives 1 − 2⁻¹⁰ ≈ 0.999 at t = d, so that case returns b + c
            // exactly; halfway gives about 0.969.
            return (t==d) ? b+c : c * (-System.Math.Pow(2, -10 * t/d) + 1) + b;
        }
		
        public override GUIInterpolatorBase Clone (float time)
		{
			return new GUIClimaxInterpolator( time );
		}
	}
}
