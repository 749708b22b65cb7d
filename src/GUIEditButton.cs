/*
 * An underlined button showing the Edit term that passes its clicks on through OnClick. Font and
 * alignment are stored, and each setter redraws the text with both.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// An underlined "Edit" link that switches a form between showing and editing.
	/// </summary>
	public class GUIEditButton : GUILayoutPanel
	{
		private const string EditTerm = GUILabel.LiteralTermPrefix + "Edit";

		private GUIButton mButton;
		private GameFontInfo mFont;
		private TextAnchor mAlignment = TextAnchor.MiddleCenter;

		public GUIEditButton(PrivotiaApplicationBase app, string name) : base(app, name, null)
		{
			mFont = app.Resources.DefaultFont;
			AddChild(mButton = new GUIButton(app, FillName, null));
			mButton.MakeUnderlined();
			ShowText();
			mButton.OnClick += Clicked;
		}

		public event Action OnClick;

		public void SetAlignment(TextAnchor alignment)
		{
			mAlignment = alignment;
			ShowText();
		}

		public void SetFontInfo(GameFontInfo font)
		{
			mFont = font;
			ShowText();
		}

		private void ShowText()
		{
			// Both stored values are passed every time, so changing one keeps the other.
			mButton.SetTextResources(mFont, mAlignment, EditTerm);
		}

		private void Clicked()
		{
			// A click with no subscriber is ignored.
			if (OnClick != null)
			{
				OnClick();
			}
		}
	}
}
