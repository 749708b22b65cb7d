using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A multi-select entry shown as a button. With a bool it is a menu tab (GUITabItem: an icon
	/// over its caption, side or top style). With a font it is a text tab: a button whose caption
	/// shows the term in that font, optionally mirrored (the last tab of a row uses the first tab's
	/// image turned around); when TextLayoutName is set it is a GUIRichButton laid out by that
	/// layout, whose width follows its text.
	/// </summary>
	public class ButtonMultiSelectItem : IGUIMultiSelectItem
	{
		private string mDrawableName;
		private string mSelectedDrawableName;
		private string mTextTerm;
		private bool mIsSide;
		private GameFontInfo mFont;
		private bool mMirror;

		/// <summary>
		/// A menu tab; isSide picks the side bar's style, else the top bar's.
		/// </summary>
		public ButtonMultiSelectItem(string id, string drawableName, string selectedDrawableName, string textTerm, bool isSide)
		{
			Id = id;
			mDrawableName = drawableName;
			mSelectedDrawableName = selectedDrawableName;
			mTextTerm = textTerm;
			mIsSide = isSide;
		}

		public ButtonMultiSelectItem(string id, string drawableName, string selectedDrawableName, string textTerm, GameFontInfo font)
			: this(id, drawableName, selectedDrawableName, textTerm, font, false)
		{
		}

		/// <summary>
		/// A text tab; mirror draws its images turned around.
		/// </summary>
		public ButtonMultiSelectItem(string id, string drawableName, string selectedDrawableName, string textTerm, GameFontInfo font, bool mirror)
		{
			Id = id;
			mDrawableName = drawableName;
			mSelectedDrawableName = selectedDrawableName;
			mTextTerm = textTerm;
			mFont = font;
			mMirror = mirror;
			Alignment = TextAnchor.MiddleCenter;
		}

		public string Id { get; set; }

		/// <summary>
		/// Where a text tab's caption sits in it.
		/// </summary>
		public TextAnchor Alignment { get; set; }

		/// <summary>
		/// A text tab's image stretches across its width.
		/// </summary>
		public bool HorizontalStretch { get; set; }

		/// <summary>
		/// A text tab with this layout is a GUIRichButton laid out by it.
		/// </summary>
		public string TextLayoutName { get; set; }

		public GUIComponent CreateComponent(PrivotiaApplicationBase app)
		{
			if (mFont == null)
			{
				return new GUITabItem(app, string.Empty, mIsSide, mDrawableName, mSelectedDrawableName, mTextTerm);
			}
			if (TextLayoutName != null && app is PrivotiaApplication)
			{
				GUIRichButton rich = new GUIRichButton((PrivotiaApplication)app, TextLayoutName, mDrawableName, mSelectedDrawableName, mTextTerm);
				rich.Label.SetFontInfo(mFont);
				rich.SetAlignment(Alignment);
				rich.Image.Mirror = mMirror;
				return rich;
			}
			GUIButton button = new GUIButton(app, string.Empty, mDrawableName, mSelectedDrawableName);
			button.SetTextResources(mFont, Alignment, mTextTerm);
			button.HorizontalStretch = HorizontalStretch;
			button.Mirror = mMirror;
			return button;
		}
	}
}
