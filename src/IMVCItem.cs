namespace AssemblyCSharp
{
	/// <summary>
	/// A view or input of the MVC layer. Initialize runs once, after the models are built and
	/// before the connection starts, so it may subscribe to the models and the connection.
	/// </summary>
	public interface IMVCItem
	{
		void Initialize();
	}
}
