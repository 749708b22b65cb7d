using System;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The always-visible part of a combo box (and of a calendar drop-down): a caption above, the
	/// field showing the selection on a background, and the drop-down arrow at its right. A click
	/// on it (on the arrow when the field is editable) asks to open the drop-down. A disabled one
	/// hides its arrow and opens nothing.
	/// </summary>
	public class GUIComboboxInnerItem : GUILayoutPanel
	{
		/// <summary>
		/// Part of the height the caption takes when it has text.
		/// </summary>
		private const float CaptionShare = 0.4f;

		public GUIImage mBackground;

		private GUIButton mOpenArea;
		private GUIButton mDropDown;
		private bool mHasCaption = true;
		private bool mCaptionShown;

		public GUIComboboxInnerItem(PrivotiaApplicationBase app, string name, string layoutName, string backgroundDrawable, GameFontInfo captionFont, GameFontInfo font)
			: base(app, name, layoutName)
		{
			AddChild(mBackground = new GUIImage(app, string.Empty, backgroundDrawable));
			mBackground.HorizontalStretch = true;
			mBackground.VerticalStretch = true;
			AddChild(Caption = new GUILabel(app, string.Empty, string.Empty, captionFont));
			Caption.Alignment = TextAnchor.MiddleLeft;
			AddChild(mOpenArea = new GUIButton(app, string.Empty, null));
			AddChild(Selected = new GUIField(app, string.Empty, font));
			// Shows the selection until a combo makes it editable (ToogleLabel(false)).
			Selected.ToogleLabel(true);
			AddChild(mDropDown = new GUIButton(app, string.Empty, app.Resources.SpriteSheetCommon.Unity_Button_Dropdown.Name));
			mOpenArea.OnClick += RaiseClicked;
			mDropDown.OnClick += RaiseClicked;
		}

		/// <summary>
		/// A click asking to open or close the drop-down.
		/// </summary>
		internal event Action Clicked;

		public GUILabel Caption { get; private set; }

		public GUIField Selected { get; private set; }

		public string DropDownDrawable
		{
			get { return mDropDown.DrawableName; }
			set { mDropDown.DrawableName = value; }
		}

		/// <summary>
		/// Drops the caption for good: the field takes the whole height, and the panel takes the
		/// given layout.
		/// </summary>
		public void RemoveCaption(string noCaptionLayoutName)
		{
			mHasCaption = false;
			Caption.Visible = false;
			ChangeLayout(noCaptionLayoutName);
			LayoutChildren();
		}

		protected override void Update()
		{
			mDropDown.Visible = Enabled;
			mOpenArea.Enabled = Enabled;
			mDropDown.Enabled = Enabled;
			if (CaptionShown != mCaptionShown)
			{
				LayoutChildren();
			}
			base.Update();
		}

		/// <summary>
		/// Caption on top (when it has text), the field below with its background, the arrow a
		/// square at the field's right.
		/// </summary>
		protected override void LayoutChildren()
		{
			mCaptionShown = CaptionShown;
			Rect all = Position;
			Rect field = all;
			if (mCaptionShown)
			{
				Rect caption = all;
				caption.height = all.height * CaptionShare;
				Caption.OnLayout(caption);
				field.yMin = caption.yMax;
			}
			mBackground.OnLayout(field);
			mOpenArea.OnLayout(all);
			float arrow = Mathf.Min(field.height, field.width / 3f);
			Rect text = field;
			text.width = field.width - arrow;
			Selected.OnLayout(text);
			mDropDown.OnLayout(new Rect(field.xMax - arrow, field.y, arrow, field.height));
		}

		private bool CaptionShown
		{
			get { return mHasCaption && Caption.Visible && Caption.Text.Length > 0; }
		}

		private void RaiseClicked()
		{
			if (Enabled && Clicked != null)
			{
				Clicked();
			}
		}
	}
}
