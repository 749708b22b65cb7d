/*
 * Bounce-out easing: progress rises quickly, then settles onto 1 through three shrinking rebounds
 * built from four parabolic pieces.
 */
namespace AssemblyCSharp
{
	public class GUIBounceOutInterpolator : GUIInterpolatorBase
	{
		float mBounceStart;
		
		public GUIBounceOutInterpolator (float time, float bounceStart) : base( time ) {
			mBounceStart = bounceStart;
		}
		
		public GUIBounceOutInterpolator (float time) : this(time, 0.5f)
		{
		}
		
		protected override double ModifyFactor (double time, double totalTime)
		{
			return (float)BounceEaseOut (time , 0, 1, totalTime );
		}
		
        public static double BounceEaseOut(double t, double b , double c, double d)
        {
            // t becomes a 0..1 fraction of d, and breakpoints at 1/2.75, 2/2.75 and 2.5/2.75
            // choose the piece. Each piece is a parabola scaled by 7.5625 and lifted to 0.75,
            // 0.9375 or 0.984375. At halfway, 0.5 falls in the second piece, giving (0.5 − 0.545)²
            // × 7.5625 + 0.75 ≈ 0.766.
            if ((t /= d) < (1 / 2.75))
            {
                return c * (7.5625f * t * t) + b;
            }
            else if (t < (2 / 2.75))
            {
                return c * (7.5625f * (t -= (1.5 / 2.75)) * t + .75f) + b;
            }
            else if (t < (2.5 / 2.75))
            {
                return c * (7.5625f * (t -= (2.25 / 2.75)) * t + .9375f) + b;
            }
            else
            {
                return c * (7.5625f * (t -= (2.625 / 2.75)) * t + .984375f) + b;
            }
        }
		
        public override GUIInterpolatorBase Clone (float time)
		{
			return new GUIBounceOutInterpolator( time );
		}
	}
}
