/*
 * Base for timed easing curves: it stores a total duration, reports when it has elapsed, and
 * passes elapsed time and duration to the subclass's ModifyFactor.
 */
namespace AssemblyCSharp
{
	public abstract class GUIInterpolatorBase : IGameInterpolator 
	{

		double mTotalTime;
	
		protected abstract double ModifyFactor( double time, double totalTime );
		public abstract GUIInterpolatorBase Clone (float time);
		
		public GUIInterpolatorBase (double totalTime)
		{
			mTotalTime = totalTime;
		}
		
		public bool HasEnded (double time)
		{
			// A duration below 0.001, zero included, counts as ended at any time.
			if( mTotalTime < 0.001 ) return true;
			
			if( time >= mTotalTime )
				return true;			
			return false;
		}
		
		
		public double Interpolate (double time)
		{
			return ModifyFactor( time, mTotalTime );
		}
	}
}
