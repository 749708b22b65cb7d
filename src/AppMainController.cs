using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// The model's inputs, read from the main screen when asked. Idle is raised each time the
	/// screen's popup controller has no popup left.
	/// </summary>
	public class AppMainController : IAppMainController
	{
		private PrivotiaApplication mApp;
		private Action mIdle;
		private GUIPopupController mListened;

		public AppMainController(PrivotiaApplication app)
		{
			mApp = app;
		}

		private GameMainScreen Screen
		{
			get
			{
				return mApp.MainScreen;
			}
		}

		public ILoginInput Login
		{
			get { return Screen.LoginDialog; }
		}

		public IDataViewInput DoubleupInput
		{
			get { return Screen.DoubleUpDialog; }
		}

		public IAssetSelectionInput AssetSelectionInput
		{
			get { return Screen.Desk.AssetTypeContainer; }
		}

		public IGameSelectionInput GameSelectionInput
		{
			get { return Screen; }
		}

		public IPositionDataInput PositionDataInput
		{
			get { return Screen.Desk.PositionInfoContainer; }
		}

		public IDataViewInput RolloverViewInput
		{
			get { return Screen.RolloverDialog; }
		}

		public IDataViewInput SellViewInput
		{
			get { return Screen.SellDialog; }
		}

		/// <summary>
		/// The first subscriber starts listening to the screen's popup controller, which exists
		/// once the screen has loaded.
		/// </summary>
		public event Action Idle
		{
			add
			{
				ListenToPopups();
				mIdle += value;
			}
			remove
			{
				mIdle -= value;
			}
		}

		private void ListenToPopups()
		{
			GUIPopupController popups = Screen.Controller;
			if (mListened == popups)
			{
				return;
			}
			mListened = popups;
			popups.OnClear += RaiseIdle;
		}

		private void RaiseIdle()
		{
			if (mIdle != null)
			{
				mIdle();
			}
		}
	}
}
