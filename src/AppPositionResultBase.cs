namespace AssemblyCSharp
{
	/// <summary>
	/// Reply of a take-position action; the concrete type decides which position it holds.
	/// </summary>
	public abstract class AppPositionResultBase : IJsonParsable
	{
		protected AppPositionResultBase()
		{
		}
	}
}
