/*
 * Elastic ease-in-out: the swing grows before the midpoint, then the curve overshoots and settles
 * onto 1.
 */
using System;

namespace AssemblyCSharp
{
	public class GUIElasticInOutInterpolator : GUIInterpolatorBase
	{
		public GUIElasticInOutInterpolator (float time) : base( time ) {
		}
		
		protected override double ModifyFactor (double time, double totalTime)
		{
			return (float)ElasticEaseInOut(time , 0, 1, totalTime );
		}
		
        public static double ElasticEaseInOut(double t, double b , double c, double d)
        {
            // t now counts half-durations from 0 to 2, and exactly 2 returns b + c.
            if ((t/=d/2) == 2) return b+c;
            double p = d*(.15*3);
			double a = c;
            double s = p/4;

            if (t < 1) return -.5*(a*System.Math.Pow(2,10*(t-=1))*System.Math.Sin( (t*d-s)*(2*Math.PI)/p )) + b;
            // At the midpoint t is 1, so this branch runs and t resets to 0. The sine of −π/2 is
            // −1, so the result is −0.5c + c + b, which makes halfway 0.5.
            return a*System.Math.Pow(2,-10*(t-=1))*System.Math.Sin( (t*d-s)*(2*Math.PI)/p )*.5 + c + b;
        }
		
        public override GUIInterpolatorBase Clone (float time)
		{
			return new GUIElasticInOutInterpolator( time );
		}
	}
}
