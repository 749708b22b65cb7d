namespace AssemblyCSharp
{
	/// <summary>
	/// Marks a reply object whose whole JSON payload (an array, for example) goes into its
	/// InnerData property instead of being matched key by key. It is still a parsable reply, so an
	/// action can return it from CreateResponseObject.
	/// </summary>
	public interface IJsonInnerParsable : IJsonParsable
	{
	}
}
