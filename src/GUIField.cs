using System;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A text input. A click on it (or Focus) gives it the keyboard; typed characters are appended
	/// (only digits and one decimal point when Numeric), Backspace removes the last one, and every
	/// typed change raises TextChanged. Enter and losing the focus raise DoneEditing. Empty and
	/// without focus it shows the EmptyText term as a hint; Password shows '*' for each character.
	/// In label mode (ToogleLabel) it shows its text without background and takes no input.
	/// </summary>
	public class GUIField : GUILabel
	{
		#region Members

		private const char PasswordChar = '*';

		private static Texture2D mCaretTexture;

		private string mEmptyText;
		private Color mCaretColor = Color.black;
		private GUIImage mFieldBackground;
		private string mBackgroundDrawableName;
		private string mErrorBackgroundDrawableName;
		private bool mLabelMode;
		private bool mEditedSinceFocus;

		#endregion

		#region Constructors

		public GUIField(PrivotiaApplicationBase app, string name, GameFontInfo font)
			: base(app, name, string.Empty, font)
		{
			Alignment = TextAnchor.MiddleLeft;
			mFieldBackground = new GUIImage(app, string.Empty, null);
			mFieldBackground.HorizontalStretch = true;
			mFieldBackground.VerticalStretch = true;
		}

		#endregion

		#region Events

		public event EventHandler TextChanged;

		public event EventHandler DoneEditing;

		#endregion

		#region Getters and Setters

		/// <summary>
		/// The text typed or set; only a typed change raises TextChanged, so text set from code
		/// runs no validator.
		/// </summary>
		public new string Text
		{
			get { return base.Text; }
			set { base.Text = value ?? string.Empty; }
		}

		/// <summary>
		/// The term shown as a hint while the field is empty.
		/// </summary>
		public string EmptyText
		{
			get { return mEmptyText; }
			set { mEmptyText = value; }
		}

		public new string BackgroundDrawableName
		{
			get { return mBackgroundDrawableName; }
			set { mBackgroundDrawableName = value; }
		}

		/// <summary>
		/// The background shown while HasError is set.
		/// </summary>
		public string ErrorBackgroundDrawableName
		{
			get { return mErrorBackgroundDrawableName; }
			set { mErrorBackgroundDrawableName = value; }
		}

		public bool HasError { get; set; }

		public bool Numeric { get; set; }

		public bool Password { get; set; }

		private bool IsFocused
		{
			get { return Focused == this; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Gives the field the keyboard.
		/// </summary>
		public void Focus()
		{
			GUIField previous = Focused as GUIField;
			if (previous == this)
			{
				return;
			}
			Focused = this;
			mEditedSinceFocus = false;
			if (previous != null)
			{
				previous.Blurred();
			}
		}

		public void SetCaretColor(Color color)
		{
			mCaretColor = color;
		}

		/// <summary>
		/// True shows the text as a plain label: no background, no input.
		/// </summary>
		public void ToogleLabel(bool showLabel)
		{
			mLabelMode = showLabel;
			if (showLabel && IsFocused)
			{
				Focused = null;
				Blurred();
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
				if (!mLabelMode && Enabled && Position.Contains(e.mousePosition))
				{
					Focus();
					e.Use();
				}
				else if (IsFocused)
				{
					Focused = null;
					Blurred();
				}
				break;
			case EventType.KeyDown:
				if (IsFocused && Enabled && !mLabelMode)
				{
					Type(e);
				}
				break;
			}
		}

		private void Type(Event e)
		{
			if (e.keyCode == KeyCode.Backspace)
			{
				string text = base.Text;
				if (text.Length > 0)
				{
					Edit(text.Substring(0, text.Length - 1));
				}
				e.Use();
			}
			else if (e.keyCode == KeyCode.Return || e.keyCode == KeyCode.KeypadEnter)
			{
				// Not used up: the panel's default button takes Enter next.
				RaiseDoneEditing();
			}
			else if (e.character != '\0' && !char.IsControl(e.character))
			{
				if (Accepts(e.character))
				{
					Edit(base.Text + e.character);
				}
				e.Use();
			}
		}

		private void Edit(string text)
		{
			mEditedSinceFocus = true;
			base.Text = text;
			if (TextChanged != null)
			{
				TextChanged(this, EventArgs.Empty);
			}
		}

		private bool Accepts(char c)
		{
			if (!Numeric)
			{
				return true;
			}
			if (char.IsDigit(c))
			{
				return true;
			}
			return c == '.' && base.Text.IndexOf('.') < 0;
		}

		private void Blurred()
		{
			if (mEditedSinceFocus)
			{
				mEditedSinceFocus = false;
				RaiseDoneEditing();
			}
		}

		private void RaiseDoneEditing()
		{
			if (DoneEditing != null)
			{
				DoneEditing(this, EventArgs.Empty);
			}
		}

		private void Paint()
		{
			if (!mLabelMode)
			{
				mFieldBackground.DrawableName = HasError && mErrorBackgroundDrawableName != null ? mErrorBackgroundDrawableName : mBackgroundDrawableName;
				mFieldBackground.Position = Position;
				mFieldBackground.DoGUI();
			}
			DrawBackground();
			string text = base.Text;
			GUIStyle style = CreateStyle();
			if (text.Length == 0 && !IsFocused && !string.IsNullOrEmpty(mEmptyText))
			{
				style.normal.textColor = Font.SecondaryColor;
				DrawText(Position, TermText(mEmptyText), style);
			}
			else
			{
				string shown = Password ? new string(PasswordChar, text.Length) : DisplayText(text);
				DrawText(Position, shown, style);
				if (IsFocused && !mLabelMode)
				{
					DrawCaret(shown, style);
				}
			}
		}

		private void DrawCaret(string shown, GUIStyle style)
		{
			Vector2 size = style.CalcSize(new GUIContent(shown));
			float height = Mathf.Min(Position.height, style.lineHeight);
			float x;
			switch (Alignment)
			{
			case TextAnchor.UpperCenter:
			case TextAnchor.MiddleCenter:
			case TextAnchor.LowerCenter:
				x = Position.center.x + size.x / 2f;
				break;
			case TextAnchor.UpperRight:
			case TextAnchor.MiddleRight:
			case TextAnchor.LowerRight:
				x = Position.xMax;
				break;
			default:
				x = Position.x + size.x;
				break;
			}
			if (mCaretTexture == null)
			{
				mCaretTexture = new Texture2D(1, 1);
				mCaretTexture.name = "Caret";
			}
			Color color = GUI.color;
			GUI.color = new Color(mCaretColor.r, mCaretColor.g, mCaretColor.b, mCaretColor.a * color.a);
			GUI.DrawTexture(new Rect(Mathf.Min(x, Position.xMax - 1f), Position.center.y - height / 2f, 1f, height), mCaretTexture);
			GUI.color = color;
		}

		#endregion
	}
}
