/*
 * Elastic ease-out: the curve overshoots 1 and settles through decaying oscillations.
 */
using System;

namespace AssemblyCSharp
{
	public class GUIElasticOutInterpolator : GUIInterpolatorBase
	{
		
		public GUIElasticOutInterpolator (float time) : base( time ) {
		}
		
		protected override double ModifyFactor (double time, double totalTime)
		{
			return (float)ElasticEaseOut( time , 0, 1, totalTime );
		}
		
        public override GUIInterpolatorBase Clone (float time)
		{
			return new GUIElasticOutInterpolator( time );
		}

        public static double ElasticEaseOut(double t, double b , double c, double d)
        {
            if ((t/=d)==1) return b+c;

			double p = d*.3;
			double a = c;
            double s = p/4;

            // With p = 0.3·d and s = p/4, the sine is −1 at t = 0, so the curve starts at −c + c +
            // b = b. The 2⁻¹⁰ᵗ factor damps the swing toward c + b.
            return (a*System.Math.Pow(2,-10*t) * System.Math.Sin( (t*d-s)*(2*Math.PI)/p ) + c + b);      
        }		
	}
}
