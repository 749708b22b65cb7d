namespace AssemblyCSharp
{
	/// <summary>
	/// A component that knows its width at a given height, so it can be laid out in a row
	/// (MeasureAndMatcher).
	/// </summary>
	public interface IWidthMeasurable
	{
		float MeasureWidth(float height);
	}
}
