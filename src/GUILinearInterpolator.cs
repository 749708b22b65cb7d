/*
 * Linear easing returns elapsed time over total time without clamping, so 0.25 s of 1 s gives 0.25
 * and 1.5 s gives 1.5.
 */
namespace AssemblyCSharp
{
	public class GUILinearInterpolator : GUIInterpolatorBase
	{
		
		public GUILinearInterpolator( float time) : base( time ) {
		}

        protected override double ModifyFactor(double time, double totalTime)
        {
            return time / totalTime;
        }
		
        public override GUIInterpolatorBase Clone (float time)
		{
			return new GUILinearInterpolator( time );
		}
	}
}
