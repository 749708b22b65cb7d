using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// A tab bar of the games (ids are the game names: binary, long term, pairs, 60 seconds).
	/// Once the connection is initialized, the games the settings disable are dropped.
	/// </summary>
	public class GUIGameMultiSelect : GUIMultiSelect
	{
		public GUIGameMultiSelect(PrivotiaApplicationBase app, string name) : base(app, name, CreateGameItems(app, false))
		{
			app.Model.Connection.OnInitialized += Initialized;
		}

		private void Initialized(object sender, EventArgs e)
		{
			ResetItems(CreateGameItems(Game, true));
		}

		/// <summary>
		/// One text tab per game, the first and last with the edge tab image (the last mirrored);
		/// withConfig drops the games the settings disable.
		/// </summary>
		private static IGUIMultiSelectItem[] CreateGameItems(PrivotiaApplicationBase app, bool withConfig)
		{
			string[][] games = new string[][]
			{
				new string[] { "binary", app.NativeTerms.mobileApps.binaryOption },
				new string[] { "longTerm", app.NativeTerms.mobileApps.longTerm },
				new string[] { "pairs", app.NativeTerms.mobileApps.pairs },
				new string[] { "sixtySeconds", app.NativeTerms.mobileApps.sixtySec }
			};
			List<string[]> shown = new List<string[]>();
			foreach (string[] game in games)
			{
				if (!withConfig || !app.Model.Config.IsDisabled(game[0]))
				{
					shown.Add(game);
				}
			}
			AppSpriteSheetCommon sprites = app.Resources.SpriteSheetCommon;
			GameFontInfo font = app.Resources.PositionInfoOptionsFont;
			IGUIMultiSelectItem[] items = new IGUIMultiSelectItem[shown.Count];
			for (int i = 0; i < shown.Count; i++)
			{
				bool edge = i == 0 || i == shown.Count - 1;
				ButtonMultiSelectItem item = new ButtonMultiSelectItem(shown[i][0],
					edge ? sprites.Unity_Button_TAB_top_bottom.Name : sprites.Unity_Button_TAB_middle.Name,
					edge ? sprites.Unity_Button_TAB_top_bottom_Active.Name : sprites.Unity_Button_TAB_middle_Active.Name,
					shown[i][1], font, i > 0 && i == shown.Count - 1);
				item.HorizontalStretch = true;
				items[i] = item;
			}
			return items;
		}
	}
}
