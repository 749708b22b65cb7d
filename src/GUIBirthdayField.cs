using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A birthday chosen with three combo boxes (day, month, year) in a row, and an error line
	/// under them. The years offered run from this year back 100 years.
	/// </summary>
	public class GUIBirthdayField : GUILayoutPanel
	{
		private const float ErrorShare = 0.3f;
		private const int YearsBack = 100;

		public GUIBirthdayField(PrivotiaApplicationBase app, string name) : base(app, name, null)
		{
			AddChild(Day = GUICombobox.CreateOpenAccount(app, string.Empty));
			AddChild(Month = GUICombobox.CreateOpenAccount(app, string.Empty));
			AddChild(Year = GUICombobox.CreateOpenAccount(app, string.Empty));
			AddChild(Error = new GUILabel(app, string.Empty, string.Empty, app.Resources.CreateAccountDialogTextFieldErrorFont));
			Error.Alignment = TextAnchor.MiddleLeft;
			Error.TextClip = true;

			List<string> days = new List<string>();
			for (int d = 1; d <= 31; d++)
			{
				days.Add(d.ToString());
			}
			string[] months = MonthTerms(app);
			List<string> years = new List<string>();
			int thisYear = DateTime.Now.Year;
			for (int y = thisYear; y > thisYear - YearsBack; y--)
			{
				years.Add(y.ToString());
			}
			Day.Items.SetItems(ListItemCreator.FromStrings(app, days), false);
			Month.Items.SetItems(ListItemCreator.FromStrings(app, months), false);
			Year.Items.SetItems(ListItemCreator.FromStrings(app, years), false);
		}

		public GUICombobox Day { get; private set; }

		public GUICombobox Month { get; private set; }

		public GUICombobox Year { get; private set; }

		public GUILabel Error { get; private set; }

		public IInputValidator InputValidator { get; private set; }

		/// <summary>
		/// The design size of a form field row, unless its place in a layout gives one.
		/// </summary>
		protected override Vector2 DefaultSize
		{
			get
			{
				Vector2 size = base.DefaultSize;
				return size.x > 0f && size.y > 0f ? size : new Vector2(500f, 70f);
			}
		}

		public void SetInputValidator(IInputValidator validator)
		{
			InputValidator = validator;
		}

		/// <summary>
		/// The chosen date, or null when a part is not chosen or the parts make no date.
		/// </summary>
		public DateTime? GetBirthDay()
		{
			return GUIBirthdayInputValidator.GetDate(Day, Month, Year);
		}

		public void SetError(string term)
		{
			Error.SetResourceText(term);
		}

		public void ClearError()
		{
			Error.Text = string.Empty;
		}

		public void Clear()
		{
			Day.SelectedIndex = -1;
			Month.SelectedIndex = -1;
			Year.SelectedIndex = -1;
			ClearError();
		}

		public void SetFontInfo(GameFontInfo font, GameFontInfo errorFont)
		{
			Day.InnerItem.Selected.SetFontInfo(font);
			Month.InnerItem.Selected.SetFontInfo(font);
			Year.InnerItem.Selected.SetFontInfo(font);
			Error.SetFontInfo(errorFont);
		}

		/// <summary>
		/// Day, month and year side by side (the month twice as wide), the error line under them.
		/// </summary>
		protected override void LayoutChildren()
		{
			Rect row = Position;
			row.height = Position.height * (1f - ErrorShare);
			float unit = row.width / 4f;
			Day.OnLayout(new Rect(row.x, row.y, unit, row.height));
			Month.OnLayout(new Rect(row.x + unit, row.y, unit * 2f, row.height));
			Year.OnLayout(new Rect(row.x + unit * 3f, row.y, unit, row.height));
			Rect error = Position;
			error.yMin = row.yMax;
			Error.OnLayout(error);
		}

		/// <summary>
		/// The month names' terms, January first.
		/// </summary>
		private static string[] MonthTerms(PrivotiaApplicationBase app)
		{
			return new string[]
			{
				app.NativeTerms.downloadApp.DepositNewCardExpirationJanuary,
				app.NativeTerms.downloadApp.DepositNewCardExpirationFebruary,
				app.NativeTerms.downloadApp.DepositNewCardExpirationMarch,
				app.NativeTerms.downloadApp.DepositNewCardExpirationApril,
				app.NativeTerms.downloadApp.DepositNewCardExpirationMay,
				app.NativeTerms.downloadApp.DepositNewCardExpirationJune,
				app.NativeTerms.downloadApp.DepositNewCardExpirationJuly,
				app.NativeTerms.downloadApp.DepositNewCardExpirationAugust,
				app.NativeTerms.downloadApp.DepositNewCardExpirationSeptember,
				app.NativeTerms.downloadApp.DepositNewCardExpirationOctober,
				app.NativeTerms.downloadApp.DepositNewCardExpirationNovember,
				app.NativeTerms.downloadApp.DepositNewCardExpirationDecember
			};
		}
	}
}
