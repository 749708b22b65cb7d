namespace AssemblyCSharp
{
	/// <summary>
	/// Maps the time since an animation started to its progress (0 at the start, 1 at the end for
	/// the timed interpolators) and says when the animation is over.
	/// </summary>
	public interface IGameInterpolator
	{
		double Interpolate(double time);

		bool HasEnded(double time);
	}
}
