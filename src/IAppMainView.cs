namespace AssemblyCSharp
{
	/// <summary>
	/// The views the main model hands to its inner models and opens itself.
	/// </summary>
	public interface IAppMainView
	{
		ILoginView LoginView { get; }

		IDataView<DoubleUpDialogData> DoubleUpView { get; }

		IAssetSelectionView AssetSelectionView { get; }

		IGameSelectionView GameSelectionView { get; }

		IPositionDataView PositionDataView { get; }

		IDataView<RolloverDialogData> RolloverView { get; }

		IDataView<SellDialogModelData> SellView { get; }

		IViewBase PasswordChange { get; }

		INotificationView GenralNotification { get; }

		IModalView UpdateDialog { get; }

		IModalView ConnectionRetryNotification { get; }

		IModalView RegulationNotification { get; }
	}
}
