using System;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A combo box: the header (InnerItem) shows the selected row's text, and a click on it opens
	/// the rows (Items) as a drop-down popup under it (above it when there is more room there).
	/// Choosing a row selects it, closes the drop-down and raises ItemSelected; setting
	/// SelectedIndex only selects (no event), SelectAndInvoke selects and raises. Replacing the
	/// rows drops the selection. When the header's field is editable: AutoList opens the
	/// drop-down at the first row starting with the typed text and selects that row when the
	/// editing is done; AutoClose closes the drop-down as soon as the user types.
	/// </summary>
	public class GUICombobox : GUIComponent
	{
		/// <summary>
		/// The drop-down shows at least this many rows' worth before it opens above the header.
		/// </summary>
		private const int MinimumRows = 3;

		private GUIComponent mSelectedItem;
		private GUIComponent mHighlighted;

		public GUICombobox(PrivotiaApplicationBase app, string name) : this(app, name, null)
		{
		}

		public GUICombobox(PrivotiaApplicationBase app, string name, string layoutName) : base(app, name)
		{
			InnerItem = new GUIComboboxInnerItem(app, string.Empty, layoutName,
				app.Resources.SpriteSheetCommon.Unity_Field_Regular.Name, app.Resources.ComboCaptionFont, app.Resources.DefaultFont);
			InnerItem.Parent = this;
			InnerItem.Clicked += ToogleDropDown;
			InnerItem.Selected.TextChanged += Typed;
			InnerItem.Selected.DoneEditing += DoneTyping;

			Items = new GUIScrollList(app, string.Empty);
			Items.Parent = this;
			Items.BackgroundDrawableName = app.Resources.SpriteSheetCommon.Unity_Image_FieldBG.Name;
			// The drop-down unrolls from the header and rolls back into it.
			Items.MakePopup(new GUIPopupInfo(0,
				new GUIAnimationInfo(GUIAnimationType.ScrollApearVertical, GUIInterpolator.Linear, 0.15f),
				new GUIAnimationInfo(GUIAnimationType.ScrollDisapearVertical, GUIInterpolator.Linear, 0.1f)), true);
			Items.OnItemSelected += ItemChosen;
		}

		public event EventHandler<GameItemSelectedEventArgs> ItemSelected;

		public GUIComboboxInnerItem InnerItem { get; private set; }

		/// <summary>
		/// The rows; they are also the drop-down popup.
		/// </summary>
		public GUIScrollList Items { get; private set; }

		/// <summary>
		/// The component popped as the drop-down (the rows).
		/// </summary>
		public GUIComponent DropDownItem
		{
			get { return Items; }
		}

		public bool AutoList { get; set; }

		public bool AutoClose { get; set; }

		/// <summary>
		/// The selected row's index, -1 for none. Setting it selects without raising ItemSelected;
		/// an index out of the rows selects none.
		/// </summary>
		public int SelectedIndex
		{
			get { return mSelectedItem == null ? -1 : IndexOf(mSelectedItem); }
			set { Select(value, false); }
		}

		public GUIComponent SelectedItem
		{
			get { return SelectedIndex == -1 ? null : mSelectedItem; }
		}

		public object SelectedTag
		{
			get
			{
				GUIComponent item = SelectedItem;
				return item == null ? null : item.Tag;
			}
		}

		/// <summary>
		/// A white field combo box.
		/// </summary>
		public static GUICombobox CreateDefaultWhite(PrivotiaApplicationBase app, string name)
		{
			GUICombobox combo = new GUICombobox(app, name);
			combo.InnerItem.mBackground.DrawableName = app.Resources.SpriteSheetCommon.Unity_Image_FieldBG.Name;
			return combo;
		}

		/// <summary>
		/// A white form field combo box with the form's caption.
		/// </summary>
		public static GUICombobox CreateDefaultFormWhite(PrivotiaApplicationBase app, string name)
		{
			GUICombobox combo = new GUICombobox(app, name);
			combo.InnerItem.mBackground.DrawableName = app.Resources.SpriteSheetCommon.Unity_Image_FieldBG.Name;
			combo.InnerItem.Caption.SetFontInfo(app.Resources.FormCaptionFont);
			return combo;
		}

		/// <summary>
		/// A combo box without a field background: the text and the arrow only.
		/// </summary>
		public static GUICombobox CreateFlat(PrivotiaApplicationBase app, string name)
		{
			GUICombobox combo = new GUICombobox(app, name);
			combo.InnerItem.mBackground.DrawableName = null;
			return combo;
		}

		/// <summary>
		/// The new-account form's combo box, on the form's field image.
		/// </summary>
		public static GUICombobox CreateOpenAccount(PrivotiaApplicationBase app, string name)
		{
			GUICombobox combo = new GUICombobox(app, name);
			combo.InnerItem.mBackground.DrawableName = app.Resources.SpriteSheetCommon.Unity_Image_OpenAccount_Field.Name;
			combo.InnerItem.Selected.SetFontInfo(app.Resources.CreateAccountDialogTextFieldFont);
			return combo;
		}

		public void CloseDropDown()
		{
			Items.PopBack();
		}

		/// <summary>
		/// Selects the row showing the text (or tagged with it); invoke raises ItemSelected. With
		/// no such row nothing is selected and the header shows the text.
		/// </summary>
		public void SelectText(string text, bool invoke)
		{
			int index = 0;
			foreach (GUIComponent item in Items)
			{
				if (TextOf(item) == text || (item.Tag != null && item.Tag.ToString() == text))
				{
					Select(index, invoke);
					return;
				}
				index++;
			}
			Select(-1, false);
			SetHeaderText(text);
		}

		public void SelectAndInvoke(int index)
		{
			Select(index, true);
		}

		public override void OnLayout(Rect newPosition)
		{
			base.OnLayout(newPosition);
			InnerItem.OnLayout(newPosition);
		}

		public override void RefreshData()
		{
			base.RefreshData();
			InnerItem.RefreshData();
			Items.RefreshData();
		}

		protected override void Update()
		{
			base.Update();
			// Rows replaced since the selection was made: the selection is gone.
			if (mSelectedItem != null && IndexOf(mSelectedItem) == -1)
			{
				mSelectedItem = null;
				SetHeaderText(string.Empty);
			}
			InnerItem.DoUpdate();
		}

		protected override void OnGUI()
		{
			base.OnGUI();
			InnerItem.DoGUI();
		}

		private void Select(int index, bool invoke)
		{
			GUIComponent item = index >= 0 && index < Items.Count ? Items.GetItem(index) : null;
			mSelectedItem = item;
			Highlight(item);
			SetHeaderText(item == null ? string.Empty : HeaderTextOf(item));
			if (invoke && ItemSelected != null)
			{
				ItemSelected(this, new GameItemSelectedEventArgs(item == null ? -1 : index, item));
			}
		}

		private void ItemChosen(object sender, GameItemSelectedEventArgs e)
		{
			CloseDropDown();
			Select(e.Index, true);
		}

		private void ToogleDropDown()
		{
			if (Items.IsPopped)
			{
				CloseDropDown();
			}
			else
			{
				OpenDropDown(mSelectedItem);
			}
		}

		/// <summary>
		/// Pops the rows under the header (above it when too little room is left below), scrolled
		/// to the given row.
		/// </summary>
		private void OpenDropDown(GUIComponent scrollTo)
		{
			if (!InnerItem.Enabled || Items.Count == 0)
			{
				return;
			}
			Rect header = InnerItem.ScreenPosition;
			float content = Items.MeasureContent(header.width);
			float below = Screen.height - header.yMax;
			float above = header.yMin;
			float wanted = Mathf.Min(content, content / Mathf.Max(1, Items.Count) * MinimumRows);
			Rect list;
			if (below >= wanted || below >= above)
			{
				list = new Rect(header.x, header.yMax, header.width, Mathf.Min(content, below));
			}
			else
			{
				float height = Mathf.Min(content, above);
				list = new Rect(header.x, header.yMin - height, header.width, height);
			}
			Items.OnLayout(list);
			if (scrollTo != null)
			{
				Items.ScrollTo(scrollTo);
			}
			Items.Pop();
		}

		/// <summary>
		/// The user typed in the header's field.
		/// </summary>
		private void Typed(object sender, EventArgs e)
		{
			if (AutoClose && Items.IsPopped)
			{
				CloseDropDown();
			}
			if (AutoList)
			{
				GUIComponent match = FirstStartingWith(InnerItem.Selected.Text);
				Highlight(match);
				if (match != null)
				{
					if (Items.IsPopped)
					{
						Items.ScrollTo(match);
					}
					else
					{
						OpenDropDown(match);
					}
				}
			}
		}

		/// <summary>
		/// Typing is over: with AutoList the row the typed text starts (and is not already the
		/// selection) is chosen.
		/// </summary>
		private void DoneTyping(object sender, EventArgs e)
		{
			if (!AutoList)
			{
				return;
			}
			string text = InnerItem.Selected.Text;
			if (mSelectedItem != null && HeaderTextOf(mSelectedItem) == text)
			{
				return;
			}
			GUIComponent match = FirstStartingWith(text);
			if (match != null)
			{
				CloseDropDown();
				Select(IndexOf(match), true);
			}
		}

		private GUIComponent FirstStartingWith(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}
			foreach (GUIComponent item in Items)
			{
				if (TextOf(item).StartsWith(text, StringComparison.OrdinalIgnoreCase))
				{
					return item;
				}
			}
			return null;
		}

		private void Highlight(GUIComponent item)
		{
			if (mHighlighted is GUILabel)
			{
				((GUILabel)mHighlighted).Selected = false;
			}
			mHighlighted = item;
			if (item is GUILabel)
			{
				((GUILabel)item).Selected = true;
			}
		}

		private void SetHeaderText(string text)
		{
			InnerItem.Selected.Text = text;
		}

		private int IndexOf(GUIComponent item)
		{
			return Items.IndexOf(item);
		}

		/// <summary>
		/// The header's text while the row is selected: an option row's own, else what it shows.
		/// </summary>
		private static string HeaderTextOf(GUIComponent item)
		{
			GUIOptionListItem option = item as GUIOptionListItem;
			if (option != null && option.SelectedText != null)
			{
				return option.SelectedText;
			}
			return TextOf(item);
		}

		/// <summary>
		/// The text a row shows: a label's text, else its tag as text.
		/// </summary>
		private static string TextOf(GUIComponent item)
		{
			GUILabel label = item as GUILabel;
			if (label != null)
			{
				return label.Text;
			}
			return item.Tag == null ? string.Empty : item.Tag.ToString();
		}
	}
}
