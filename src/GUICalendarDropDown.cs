using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A date chosen from a drop-down of days: "no date" first, then today and each day back a
	/// year, newest first (today is the platform's; the days are made again when it changes).
	/// The header shows the chosen day. Choosing raises ItemSelected with the date (null for no
	/// date); Select only selects.
	/// </summary>
	public class GUICalendarDropDown : GUILayoutPanel
	{
		private const int DaysBack = 366;
		private const string NoDateText = "-";
		private const string DateFormat = "dd/MM/yyyy";

		private GUICombobox mCombo;
		private DateTime mToday;

		public GUICalendarDropDown(PrivotiaApplicationBase app, string name) : base(app, name, null)
		{
			AddChild(mCombo = new GUICombobox(app, FillName));
			mCombo.ItemSelected += DateChosen;
			FillDays();
		}

		public event Action<DateTime?> ItemSelected;

		public GUIComboboxInnerItem InnerItem
		{
			get { return mCombo.InnerItem; }
		}

		/// <summary>
		/// The chosen day, null for none.
		/// </summary>
		public DateTime? Selection
		{
			get { return mCombo.SelectedTag as DateTime?; }
		}

		/// <summary>
		/// A white field calendar drop-down.
		/// </summary>
		public static GUICalendarDropDown CreateDefaultWhite(PrivotiaApplicationBase app, string name)
		{
			GUICalendarDropDown calendar = new GUICalendarDropDown(app, name);
			calendar.InnerItem.mBackground.DrawableName = app.Resources.SpriteSheetCommon.Unity_Image_FieldBG.Name;
			return calendar;
		}

		/// <summary>
		/// Selects the day of the date (no event); a day not offered selects none.
		/// </summary>
		public void Select(DateTime date)
		{
			int index = 0;
			foreach (GUIComponent item in mCombo.Items)
			{
				if (item.Tag is DateTime && ((DateTime)item.Tag) == date.Date)
				{
					mCombo.SelectedIndex = index;
					return;
				}
				index++;
			}
			mCombo.SelectedIndex = -1;
		}

		protected override void Update()
		{
			if (Today != mToday)
			{
				DateTime? selection = Selection;
				FillDays();
				if (selection.HasValue)
				{
					Select(selection.Value);
				}
			}
			base.Update();
		}

		private DateTime Today
		{
			get { return Game.Model.Connection.Time.Now.Date; }
		}

		private void FillDays()
		{
			mToday = Today;
			List<GUIComponent> days = new List<GUIComponent>();
			GUILabel none = new GUILabel(Game, string.Empty, NoDateText, Game.Resources.DefaultFont);
			none.Alignment = TextAnchor.MiddleLeft;
			days.Add(none);
			for (int i = 0; i < DaysBack; i++)
			{
				DateTime day = mToday.AddDays(-i);
				GUILabel label = new GUILabel(Game, string.Empty, day.ToString(DateFormat), Game.Resources.DefaultFont);
				label.Alignment = TextAnchor.MiddleLeft;
				label.Tag = day;
				days.Add(label);
			}
			mCombo.Items.SetItems(days, false);
		}

		private void DateChosen(object sender, GameItemSelectedEventArgs e)
		{
			if (ItemSelected != null)
			{
				ItemSelected(Selection);
			}
		}
	}
}
