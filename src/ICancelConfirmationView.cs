namespace AssemblyCSharp
{
	/// <summary>
	/// A confirmation view that can also show a taken position while it may still be cancelled.
	/// </summary>
	public interface ICancelConfirmationView : IConfirmationView
	{
		void EnterCancelMode(AppTakePositionData data);
	}
}
