namespace AssemblyCSharp
{
	/// <summary>
	/// An input whose error display can be cleared.
	/// </summary>
	public interface IErrorClearable
	{
		void ClearError();
	}
}
