using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A line (or, with WordWrap, a block) of text in a font. The text is either literal (Text) or
	/// a term (SetResourceText): a term keeps its key and shows the key's text in the current
	/// language each time it is drawn, so it follows a change of terms. A term written "(t)..." is
	/// shown literally without the prefix.
	/// </summary>
	public class GUILabel : GUIComponent
	{
		#region Members

		public const string LiteralTermPrefix = "(t)";

		private static Dictionary<string, Font> mFonts = new Dictionary<string, Font>();
		private static Texture2D mBackgroundTexture;

		private string mText;
		private string mTerm;
		private GameFontInfo mFont;
		private Color mBackgroundColor = Color.clear;
		private GUIImage mBackground;

		#endregion

		#region Constructors

		public GUILabel(PrivotiaApplicationBase app, string name, string text, GameFontInfo font)
			: base(app, name)
		{
			mText = text;
			mFont = font;
			Alignment = TextAnchor.UpperLeft;
		}

		#endregion

		#region Getters and Setters

		/// <summary>
		/// The text shown: the literal text, or the current text of the term. Setting it drops the
		/// term.
		/// </summary>
		public string Text
		{
			get
			{
				if (mTerm != null)
				{
					return TermText(mTerm);
				}
				return mText ?? string.Empty;
			}
			set
			{
				mTerm = null;
				mText = value;
			}
		}

		/// <summary>
		/// The term shown, or null for literal text.
		/// </summary>
		public string Term
		{
			get { return mTerm; }
		}

		public TextAnchor Alignment { get; set; }

		public bool WordWrap { get; set; }

		/// <summary>
		/// Text running past the rect is cut instead of drawn over the neighbours.
		/// </summary>
		public bool TextClip { get; set; }

		/// <summary>
		/// Shown in capitals.
		/// </summary>
		public bool ToUpper { get; set; }

		/// <summary>
		/// Drawn in the font's selected colour.
		/// </summary>
		public bool Selected { get; set; }

		/// <summary>
		/// A colour filling the rect behind the text; clear draws none.
		/// </summary>
		public Color BackgroundColor
		{
			get { return mBackgroundColor; }
			set { mBackgroundColor = value; }
		}

		/// <summary>
		/// An image filling the rect behind the text; null draws none.
		/// </summary>
		public string BackgroundDrawableName
		{
			get { return mBackground == null ? null : mBackground.DrawableName; }
			set { GUIImage.SetBackground(Game, ref mBackground, value); }
		}

		public GameFontInfo Font
		{
			get { return mFont ?? Game.Resources.DefaultFont; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Shows the text of the term, now and after every change of terms.
		/// </summary>
		public void SetResourceText(string term)
		{
			mTerm = term ?? string.Empty;
		}

		public void SetFontInfo(GameFontInfo font)
		{
			mFont = font;
		}

		/// <summary>
		/// The size the text takes in the label's font, on one line.
		/// </summary>
		public Vector2 MessureText(string text)
		{
			return CreateStyle().CalcSize(new GUIContent(ToUpper && text != null ? text.ToUpperInvariant() : text));
		}

		#endregion

		#region Drawing

		protected override void OnGUI()
		{
			base.OnGUI();
			if (Event.current.type != EventType.Repaint)
			{
				return;
			}
			DrawBackground();
			DrawText(Position, DisplayText(Text), CreateStyle());
		}

		/// <summary>
		/// The colour and image behind the text.
		/// </summary>
		protected void DrawBackground()
		{
			if (mBackgroundColor.a > 0f)
			{
				if (mBackgroundTexture == null)
				{
					mBackgroundTexture = new Texture2D(1, 1);
					mBackgroundTexture.name = "BackgroundColor";
				}
				Color color = GUI.color;
				GUI.color = new Color(mBackgroundColor.r, mBackgroundColor.g, mBackgroundColor.b, mBackgroundColor.a * color.a);
				GUI.DrawTexture(Position, mBackgroundTexture);
				GUI.color = color;
			}
			if (mBackground != null)
			{
				mBackground.Position = Position;
				mBackground.DoGUI();
			}
		}

		/// <summary>
		/// Draws the text in the rect, cut to it when TextClip is set, and cut to the open
		/// GLRenderer group (a scroll list's view) as textures are: a label wholly outside draws
		/// nothing, one partly outside keeps its place.
		/// </summary>
		protected void DrawText(Rect position, string text, GUIStyle style)
		{
			Rect visible = position;
			if (string.IsNullOrEmpty(text) || !GLRenderer.Clip(ref visible))
			{
				return;
			}
			if (TextClip || visible != position)
			{
				GUI.BeginGroup(visible);
				GUI.Label(new Rect(position.x - visible.x, position.y - visible.y, position.width, position.height), text, style);
				GUI.EndGroup();
			}
			else
			{
				GUI.Label(position, text, style);
			}
		}

		/// <summary>
		/// The text as drawn: in capitals when ToUpper is set.
		/// </summary>
		protected string DisplayText(string text)
		{
			if (text != null && ToUpper)
			{
				return text.ToUpperInvariant();
			}
			return text;
		}

		/// <summary>
		/// The style of the label's font and settings, the size scaled for the device.
		/// </summary>
		protected GUIStyle CreateStyle()
		{
			return CreateStyle(Font, Font.Size);
		}

		protected GUIStyle CreateStyle(GameFontInfo font, int size)
		{
			GUIStyle style = new GUIStyle();
			if (font != null)
			{
				style.font = LoadFont(font.FontName);
				style.normal.textColor = Selected ? font.selectedColor : font.color;
			}
			style.fontSize = Mathf.Max(1, Mathf.RoundToInt(size * Game.ResourceManager.Scale));
			style.alignment = Alignment;
			style.wordWrap = WordWrap;
			style.clipping = TextClip ? TextClipping.Clip : TextClipping.Overflow;
			return style;
		}

		/// <summary>
		/// The current text of a term ("(t)..." is literal).
		/// </summary>
		protected string TermText(string term)
		{
			if (term.StartsWith(LiteralTermPrefix, System.StringComparison.Ordinal))
			{
				return term.Substring(LiteralTermPrefix.Length);
			}
			return Game.ResourceManager.InternalGetStringResource(term);
		}

		private static Font LoadFont(string fontName)
		{
			if (string.IsNullOrEmpty(fontName))
			{
				return null;
			}
			Font font;
			if (!mFonts.TryGetValue(fontName, out font))
			{
				font = UnityEngine.Resources.Load<Font>(fontName);
				mFonts[fontName] = font;
			}
			return font;
		}

		#endregion
	}
}
