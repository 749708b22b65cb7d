namespace AssemblyCSharp
{
	/// <summary>
	/// The change-password dialog as the account model's view. The dialog itself is an MVC item
	/// of the screen and is initialized with it, so Initialize here has nothing left to do.
	/// </summary>
	public class AppPasswordChangeView : IViewBase
	{
		private PrivotiaApplication mApp;

		public AppPasswordChangeView(PrivotiaApplication app)
		{
			mApp = app;
		}

		public void Initialize()
		{
		}

		public void Open()
		{
			mApp.MainScreen.ChangePasswordDialog.Open();
		}

		public void Close()
		{
			mApp.MainScreen.ChangePasswordDialog.Close();
		}
	}
}
