namespace AssemblyCSharp
{
	/// <summary>
	/// The curves GUITimedInterpolatorFactory can make; the factory keys its prototypes by these
	/// names.
	/// </summary>
	public enum GUIInterpolator
	{
		Linear,
		BounceIn,
		BounceOut,
		Climax,
		ElasticOut,
		ElasticInOut
	}
}
