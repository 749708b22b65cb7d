namespace AssemblyCSharp
{
	/// <summary>
	/// A view that can also be opened modally; param selects the dialog's variant.
	/// </summary>
	public interface IModalView : IViewBase
	{
		bool IsModal { get; }

		void OpenModal(string param);
	}
}
