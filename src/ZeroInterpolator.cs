/*
 * Constant interpolator that returns 0 for any time and reports ended at once.
 */
namespace AssemblyCSharp
{
	public class ZeroInterpolator : IGameInterpolator
	{
		public ZeroInterpolator ()
		{
		}
		
		public double Interpolate (double time)
		{
			return 0;
		}
		
		public bool HasEnded (double time)
		{
			return true;
		}
	}
}
