using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// The game (trading mode) the desk shows. SelectedGameChanged switches the panels;
	/// PostSelectedGameChanged follows once they have switched.
	/// </summary>
	public abstract class AppGameSelectionModelBase : AppInnerModelBase
	{
		private List<GameLogicBase> mSelectedGames = new List<GameLogicBase>();

		protected AppGameSelectionModelBase(AppMainModel mainModel) : base(mainModel)
		{
		}

		public IEnumerable<GameLogicBase> SelectedGames
		{
			get { return mSelectedGames; }
		}

		public event EventHandler<GameLogicBase> SelectedGameChanged;

		public event EventHandler<GameLogicBase> PostSelectedGameChanged;

		/// <summary>
		/// Makes game the only selected game and tells the panels; an unknown game (null) changes
		/// nothing.
		/// </summary>
		protected void SelectGame(GameLogicBase game)
		{
			if (game == null)
			{
				return;
			}
			mSelectedGames.Clear();
			mSelectedGames.Add(game);
			if (SelectedGameChanged != null)
			{
				SelectedGameChanged(this, game);
			}
			if (PostSelectedGameChanged != null)
			{
				PostSelectedGameChanged(this, game);
			}
		}
	}
}
