/*
 * Bounce-in easing that mirrors the bounce-out curve in time and value, so the bounces come first
 * and the curve ends sharply.
 */
namespace AssemblyCSharp
{
	public class GUIBounceInInterpolator : GUIInterpolatorBase
	{
		
		public GUIBounceInInterpolator (float time) : base( time ) {
			
		}
		
		protected override double ModifyFactor (double time, double totalTime)
		{
			return (float)BounceEaseIn (time , 0, 1, totalTime );
		}
		
        public static double BounceEaseIn(double t, double b , double c, double d)
        {
            // At t = 0, BounceEaseOut(d) is exactly c, so the result is b; at t = d the result is
            // b + c.
            return c - GUIBounceOutInterpolator.BounceEaseOut(d-t, 0, c, d) + b;
        }
		
        public override GUIInterpolatorBase Clone (float time)
		{
			return new GUIBounceInInterpolator( time );
		}
	}
}
