namespace AssemblyCSharp
{
	/// <summary>
	/// A dialog that shows data of type T, a processing state and a closing message. It also
	/// carries its own approve/cancel input, so the same dialog serves as the model's input.
	/// </summary>
	public interface IDataView<T> : IView, IDataViewInput
	{
		void EnterDataMode(T data);

		void EnterProcessingMode(string term);

		void MessageAndClose(string term, float delay);
	}
}
