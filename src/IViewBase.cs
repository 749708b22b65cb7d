namespace AssemblyCSharp
{
	/// <summary>
	/// A view a model opens and closes. Every view is also an IMVCItem, so the dialogs that only
	/// name their view interface are initialized too.
	/// </summary>
	public interface IViewBase : IMVCItem
	{
		void Open();

		void Close();
	}
}
