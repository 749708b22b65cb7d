/*
 * An approve/cancel input that adds no members to IDataViewInput.
 */
namespace AssemblyCSharp
{
	public interface IConfirmationViewInput : IDataViewInput
	{
	}
}
