using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The language corner of the main screen: a button with the current language's flag that
	/// opens the list of the platform's languages; picking one stores it as the user's language and
	/// switches the platform to it (the terms of that language are loaded, then the flag follows).
	/// </summary>
	public class GUILanguageSelection : GUILayoutPanel, IMVCItem
	{
		private GUIButton mFlag;
		private GUIScrollList mLanguages;

		public GUILanguageSelection(PrivotiaApplicationBase app, string layoutName) : base(app, layoutName)
		{
			AddChild(mFlag = new GUIButton(app, AppLayoutNames.Unity_Icon_btn, null));
			mFlag.HorizontalStretch = true;
			mFlag.VerticalStretch = true;
			AddChild(mLanguages = new GUIScrollList(app, AppLayoutNames.Unity_Languages));
			mLanguages.Visible = false;
			mFlag.OnClick += FlagClick;
			mLanguages.OnItemSelected += LanguageClicked;
		}

		/// <summary>
		/// The language model is built after the screen, so the model events are hooked here.
		/// </summary>
		public void Initialize()
		{
			Game.Model.LangaugeModel.LanguageSelected += LanguageSelected;
			Game.Model.LangaugeModel.LanguageChanging += LanguageChanging;
			Game.Model.Connection.OnInitialized += ConnectionInitialized;
		}

		private void ConnectionInitialized(object sender, EventArgs e)
		{
			FillLanguages();
		}

		/// <summary>
		/// One row per offered language: its flag and its key in capitals; the row's tag is the key.
		/// The button shows the current language's flag.
		/// </summary>
		private void FillLanguages()
		{
			List<GUIComponent> rows = new List<GUIComponent>();
			foreach (AppLanguageInfo language in Game.Model.LangaugeModel.AvailableLanguages())
			{
				// A label leaves the click to the list, which raises the selection.
				GUILabel row = new GUILabel(Game, language.Key, language.Key.ToUpperInvariant(), Game.Resources.DefaultFont);
				row.BackgroundDrawableName = language.DrawableName;
				row.Alignment = TextAnchor.MiddleRight;
				row.Tag = language.Key;
				rows.Add(row);
				if (language.Key == Game.Model.LangaugeModel.CurrentLanguage)
				{
					mFlag.DrawableName = language.DrawableName;
				}
			}
			mLanguages.SetItems(rows, true);
			mLanguages.Visible = false;
		}

		/// <summary>
		/// Opens or closes the list; with one language or none there is nothing to choose.
		/// </summary>
		private void FlagClick()
		{
			if (!mLanguages.Visible && mLanguages.Count < 2)
			{
				return;
			}
			mLanguages.Visible = !mLanguages.Visible;
		}

		private void LanguageClicked(object sender, GameItemSelectedEventArgs e)
		{
			mLanguages.Visible = false;
			string key = e.Item == null ? null : e.Item.Tag as string;
			if (key == null || key == Game.Model.LangaugeModel.CurrentLanguage)
			{
				return;
			}
			// The choice is kept for the next start, then the platform loads that language.
			BuildInfo.SetLangInfo(key);
			Game.Model.LangaugeModel.SetLanguage(key);
		}

		/// <summary>
		/// While the terms of the new language load, the flag cannot be pressed.
		/// </summary>
		private void LanguageChanging()
		{
			mLanguages.Visible = false;
			mFlag.Enabled = false;
		}

		private void LanguageSelected(AppLanguageInfo language)
		{
			mFlag.DrawableName = language.DrawableName;
			mFlag.Enabled = true;
		}
	}
}
