namespace AssemblyCSharp
{
	/// <summary>
	/// An input that can show an error term given by the server.
	/// </summary>
	public interface IErrorInput
	{
		bool IsError { get; }

		void EnterErrorMode(string term);
	}
}
