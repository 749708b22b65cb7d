namespace AssemblyCSharp
{
	/// <summary>
	/// One game at a time, chosen in the top menu by its game name.
	/// </summary>
	public class AppSingleGameSelectionModel : AppGameSelectionModelBase
	{
		private IGameSelectionInput mInput;

		public AppSingleGameSelectionModel(AppMainModel mainModel, IGameSelectionInput input, IGameSelectionView view) : base(mainModel)
		{
			this.mInput = input;
		}

		public override void InnerInitialize()
		{
			GameMainScreen screen = mInput as GameMainScreen;
			if (screen != null)
			{
				screen.GameSelected += GameSelected;
			}
		}

		/// <summary>
		/// The top menu's item id is the game name; ids of no game are ignored.
		/// </summary>
		public void GameSelected(string gameName)
		{
			SelectGame(MainModel.GetGameLogic(gameName));
		}
	}
}
