namespace AssemblyCSharp
{
	/// <summary>
	/// The login popup: a view that shows login errors and is its own login input.
	/// </summary>
	public interface ILoginView : IViewBase, ILoginInput
	{
		void DisplayErrorMessage(string term);
	}
}
