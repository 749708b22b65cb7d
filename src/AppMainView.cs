/*
 * Maps each view the model asks for onto a widget of the application's main screen, or of its
 * desk, which the Screen property looks up on every access instead of storing. The one exception
 * is the password-change view, which is built once here.
 */
namespace AssemblyCSharp
{
	/// <summary>
	/// The model's views, read from the main screen when asked: the model is built before the
	/// screen's widgets exist and reads its views only from Initialize on.
	/// </summary>
	public class AppMainView : IAppMainView
	{
		private PrivotiaApplication mApp;
		private AppPasswordChangeView mPasswordChange;

		public AppMainView(PrivotiaApplication app)
		{
			mApp = app;
			// Built once and kept, unlike the other views; it reaches its dialog through the app
			// each time it opens or closes.
			mPasswordChange = new AppPasswordChangeView(app);
		}

		private GameMainScreen Screen
		{
			get
			{
				// Not cached, so every property returns whatever widget the screen holds at that
				// moment.
				return mApp.MainScreen;
			}
		}

		public ILoginView LoginView
		{
			get { return Screen.LoginDialog; }
		}

		public IDataView<DoubleUpDialogData> DoubleUpView
		{
			get { return Screen.DoubleUpDialog; }
		}

		public IAssetSelectionView AssetSelectionView
		{
			get { return Screen.Desk.AssetTypeContainer; }
		}

		public IGameSelectionView GameSelectionView
		{
			// The main screen itself serves as the game selection view.
			get { return Screen; }
		}

		public IPositionDataView PositionDataView
		{
			get { return Screen.Desk.PositionInfoContainer; }
		}

		public IDataView<RolloverDialogData> RolloverView
		{
			get { return Screen.RolloverDialog; }
		}

		public IDataView<SellDialogModelData> SellView
		{
			get { return Screen.SellDialog; }
		}

		public IViewBase PasswordChange
		{
			get { return mPasswordChange; }
		}

		public INotificationView GenralNotification
		{
			get { return Screen.NotificationDialog; }
		}

		public IModalView UpdateDialog
		{
			get { return Screen.UpdateDialog; }
		}

		public IModalView ConnectionRetryNotification
		{
			get { return Screen.ConnectionRetry; }
		}

		public IModalView RegulationNotification
		{
			get { return Screen.RegulationDialog; }
		}
	}
}
