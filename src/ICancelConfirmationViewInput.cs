using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Raised when the user cancels a position during its cancel countdown.
	/// </summary>
	public interface ICancelConfirmationViewInput : IConfirmationViewInput
	{
		event Action OperationCancelled;
	}
}
