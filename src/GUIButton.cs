using System;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// An image that takes clicks, with an optional caption (a term or literal text) drawn over
	/// it. A press on the button followed by a release on it raises OnClick and OnClickWithArgs,
	/// only while the button is enabled and showing. Toggled, it shows its pressed drawable.
	/// </summary>
	public class GUIButton : GUIImage, IGUIClickable, IGUIToogleClickable, IGUIDisable
	{
		#region Members

		private string mPressedDrawableName;
		private GUILabel mCaption;
		private string mTextLayoutName;
		private string mTextLabelName;
		private bool mUnderlined;
		private bool mPressed;
		private bool mToggled;
		private IGameDrawable mPressedDrawable;
		private bool mPressedDrawableLoaded;
		private static Texture2D mUnderlineTexture;

		#endregion

		#region Constructors

		public GUIButton(PrivotiaApplicationBase app, string name, string drawableName)
			: this(app, name, drawableName, null)
		{
		}

		public GUIButton(PrivotiaApplicationBase app, string name, string drawableName, string pressedDrawableName)
			: base(app, name, drawableName)
		{
			mPressedDrawableName = pressedDrawableName;
		}

		#endregion

		#region Events

		public event Action OnClick;

		/// <summary>
		/// Raised with the button as the sender, after OnClick.
		/// </summary>
		public event EventHandler OnClickWithArgs;

		#endregion

		#region Getters and Setters

		public bool IsToggled
		{
			get { return mToggled; }
		}

		/// <summary>
		/// Degrees the button is drawn turned by, about its centre.
		/// </summary>
		public float Rotation { get; set; }

		/// <summary>
		/// The caption, or null before a text is set.
		/// </summary>
		public GUILabel Caption
		{
			get { return mCaption; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Shows the pressed drawable (when the button has one) while toggled.
		/// </summary>
		public void Toogle(bool toggled)
		{
			mToggled = toggled;
			if (mCaption != null)
			{
				mCaption.Selected = toggled;
			}
		}

		/// <summary>
		/// The caption shows the term's text in the current language.
		/// </summary>
		public void SetTextResources(GameFontInfo font, TextAnchor alignment, string term)
		{
			GUILabel caption = EnsureCaption(font);
			caption.Alignment = alignment;
			caption.SetResourceText(term);
		}

		/// <summary>
		/// The caption shows the literal text.
		/// </summary>
		public void SetText(GameFontInfo font, TextAnchor alignment, string text)
		{
			GUILabel caption = EnsureCaption(font);
			caption.Alignment = alignment;
			caption.Text = text;
		}

		public void SetFontInfo(GameFontInfo font)
		{
			EnsureCaption(font).SetFontInfo(font);
		}

		/// <summary>
		/// The caption takes the rect of the label element of the layout, in the button's rect,
		/// instead of the whole button.
		/// </summary>
		public void SetTextLayout(string layoutName, string labelName)
		{
			mTextLayoutName = layoutName;
			mTextLabelName = labelName;
		}

		/// <summary>
		/// Draws a line under the caption's text (a link).
		/// </summary>
		public void MakeUnderlined()
		{
			mUnderlined = true;
		}

		/// <summary>
		/// Raises the click when the button is enabled and showing.
		/// </summary>
		internal void Click()
		{
			if (!Enabled || !InheritedVisible)
			{
				return;
			}
			if (OnClick != null)
			{
				OnClick();
			}
			if (OnClickWithArgs != null)
			{
				OnClickWithArgs(this, EventArgs.Empty);
			}
		}

		#endregion

		#region GUI

		protected override void OnGUI()
		{
			Event e = Event.current;
			switch (e.type)
			{
			case EventType.Repaint:
				Paint();
				break;
			case EventType.MouseDown:
				if (Enabled && Position.Contains(e.mousePosition))
				{
					mPressed = true;
					e.Use();
				}
				break;
			case EventType.MouseUp:
				if (mPressed)
				{
					mPressed = false;
					if (Position.Contains(e.mousePosition))
					{
						e.Use();
						Click();
					}
				}
				break;
			}
		}

		private void Paint()
		{
			Matrix4x4 matrix = GUI.matrix;
			if (Rotation != 0f)
			{
				GUIUtility.RotateAroundPivot(Rotation, Position.center);
			}
			IGameDrawable drawable = Drawable;
			if (mToggled && mPressedDrawableName != null)
			{
				if (!mPressedDrawableLoaded)
				{
					mPressedDrawableLoaded = true;
					mPressedDrawable = Game.ResourceManager.GetDrawable(mPressedDrawableName, Position);
				}
				drawable = mPressedDrawable;
			}
			DrawImage(drawable);
			if (mCaption != null)
			{
				mCaption.Position = CaptionPosition();
				mCaption.DoGUI();
				if (mUnderlined)
				{
					DrawUnderline();
				}
			}
			GUI.matrix = matrix;
		}

		private Rect CaptionPosition()
		{
			if (mTextLayoutName != null)
			{
				GameLayout layout = Game.ResourceManager.GetLayout(mTextLayoutName);
				Rect design;
				if (layout != null && layout.TryGetElement(mTextLabelName, out design))
				{
					return GameLayoutMatcherBase.Stretch(design, layout.Bounds, Position);
				}
			}
			return Position;
		}

		private void DrawUnderline()
		{
			Rect text = mCaption.Position;
			Vector2 size = mCaption.MessureText(mCaption.Text);
			float width = Mathf.Min(size.x, text.width);
			float x = text.x;
			switch (mCaption.Alignment)
			{
			case TextAnchor.UpperCenter:
			case TextAnchor.MiddleCenter:
			case TextAnchor.LowerCenter:
				x = text.center.x - width / 2f;
				break;
			case TextAnchor.UpperRight:
			case TextAnchor.MiddleRight:
			case TextAnchor.LowerRight:
				x = text.xMax - width;
				break;
			}
			float y = text.center.y + size.y / 2f;
			if (mUnderlineTexture == null)
			{
				mUnderlineTexture = new Texture2D(1, 1);
				mUnderlineTexture.name = "Underline";
			}
			Color color = GUI.color;
			Color textColor = mCaption.Font.color;
			GUI.color = new Color(textColor.r, textColor.g, textColor.b, textColor.a * color.a);
			GUI.DrawTexture(new Rect(x, y, width, 1f), mUnderlineTexture);
			GUI.color = color;
		}

		private GUILabel EnsureCaption(GameFontInfo font)
		{
			if (mCaption == null)
			{
				mCaption = new GUILabel(Game, string.Empty, string.Empty, font);
				mCaption.Selected = mToggled;
			}
			return mCaption;
		}

		#endregion
	}
}
