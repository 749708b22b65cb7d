using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// The trading application: one main screen, and the view/controller that hand its widgets to
	/// the model.
	/// </summary>
	public class PrivotiaApplication : PrivotiaApplicationBase
	{
		private Dictionary<string, IGameViewInfo> mGameViewInfos = new Dictionary<string, IGameViewInfo>();

		public GameMainScreen MainScreen { get; private set; }

		/// <summary>
		/// The label's website (scene data): where the regulation dialog sends the user when the
		/// configuration has no regulation address.
		/// </summary>
		public string LabelWebsite { get; set; }

		/// <summary>
		/// The captions, layouts and row factories of a game's position lists; null for an unknown
		/// game.
		/// </summary>
		public IGameViewInfo GetGameViewInfo(string gameName)
		{
			if (gameName == null)
			{
				return null;
			}
			IGameViewInfo info;
			if (!mGameViewInfos.TryGetValue(gameName, out info))
			{
				return null;
			}
			return info;
		}

		public override void Awake()
		{
			base.Awake();
			// The view infos read the term keys, so they are built after the base has made them.
			BinaryGameViewInfo binary = new BinaryGameViewInfo(this);
			mGameViewInfos.Add("binary", binary);
			mGameViewInfos.Add("longTerm", new LongTermGameViewInfo(this));
			// Pairs and sixty-second positions are binary positions with the binary columns.
			mGameViewInfos.Add("pairs", binary);
			mGameViewInfos.Add("sixtySeconds", binary);
		}

		protected override IPlatformConnection CreateConnection()
		{
			return new HttpEnabledConnection(this);
		}

		protected override void CreateViewAndController()
		{
			this.View = new AppMainView(this);
			this.Controller = new AppMainController(this);
		}

		protected override void CreateScreen()
		{
			this.MainScreen = new GameMainScreen(this);
			this.MainScreen.Load();
			this.MainScreen.StateEnter();
		}

		protected override GameScreenBase CurrentScreen
		{
			get
			{
				return this.MainScreen;
			}
		}

		public override void OnApplicationQuit()
		{
			base.OnApplicationQuit();
			if (this.MainScreen != null)
			{
				this.MainScreen.StateExit();
				this.MainScreen.UnloadResources();
			}
		}
	}
}
