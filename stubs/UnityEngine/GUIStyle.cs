// Stand-in for UnityEngine.GUIStyle and GUIStyleState. Text is measured plainly: each character is half the
// font size wide and each line 1.2 times the font size high (default size 14), plus the padding.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public const int DefaultFontSize = 14;

		public string name = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle = FontStyle.Normal;
		public TextAnchor alignment = TextAnchor.UpperLeft;
		public bool wordWrap;
		public bool richText;
		public TextClipping clipping = TextClipping.Overflow;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState focused = new GUIStyleState();
		public RectOffset padding = new RectOffset();
		public RectOffset margin = new RectOffset();
		public RectOffset border = new RectOffset();
		public Vector2 contentOffset;
		public float fixedWidth;
		public float fixedHeight;
		public bool stretchWidth = true;
		public bool stretchHeight;

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
			richText = other.richText;
			clipping = other.clipping;
			normal = Copy(other.normal);
			hover = Copy(other.hover);
			active = Copy(other.active);
			focused = Copy(other.focused);
			padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
			margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
			border = new RectOffset(other.border.left, other.border.right, other.border.top, other.border.bottom);
			contentOffset = other.contentOffset;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
			stretchWidth = other.stretchWidth;
			stretchHeight = other.stretchHeight;
		}

		public static GUIStyle none { get { return new GUIStyle(); } }

		public float lineHeight { get { return EffectiveFontSize * 1.2f; } }

		private static GUIStyleState Copy(GUIStyleState s)
		{
			GUIStyleState c = new GUIStyleState();
			c.textColor = s.textColor;
			c.background = s.background;
			return c;
		}

		private int EffectiveFontSize
		{
			get { return fontSize > 0 ? fontSize : DefaultFontSize; }
		}

		private float CharWidth
		{
			get { return EffectiveFontSize * 0.5f; }
		}

		// The size of the content on one line per '\n' (no wrapping), plus padding.
		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = SplitLines(content == null ? "" : content.text);
			int longest = 0;
			foreach (string line in lines)
			{
				if (line.Length > longest)
				{
					longest = line.Length;
				}
			}
			float w = longest * CharWidth;
			float h = lines.Length * lineHeight;
			if (content != null && content.image != null)
			{
				w += content.image.width;
				h = System.Math.Max(h, content.image.height);
			}
			return new Vector2(w + padding.horizontal, h + padding.vertical);
		}

		// The height the content takes in the given width, wrapping words when wordWrap is set.
		public float CalcHeight(GUIContent content, float width)
		{
			int lines = WrapLines(content == null ? "" : content.text, width - padding.horizontal).Count;
			return lines * lineHeight + padding.vertical;
		}

		public void CalcMinMaxWidth(GUIContent content, out float minWidth, out float maxWidth)
		{
			maxWidth = CalcSize(content).x;
			float longestWord = 0f;
			foreach (string word in (content == null ? "" : content.text).Split(new[] { ' ', '\n' }))
			{
				longestWord = System.Math.Max(longestWord, word.Length * CharWidth);
			}
			minWidth = wordWrap ? longestWord + padding.horizontal : maxWidth;
		}

		// The text as it is laid out in the width: one entry per line.
		public List<string> WrapLines(string text, float width)
		{
			List<string> result = new List<string>();
			foreach (string line in SplitLines(text))
			{
				if (!wordWrap || width <= 0f || line.Length * CharWidth <= width)
				{
					result.Add(line);
					continue;
				}
				int perLine = System.Math.Max(1, (int)(width / CharWidth));
				string current = "";
				foreach (string word in line.Split(' '))
				{
					string candidate = current.Length == 0 ? word : current + " " + word;
					if (candidate.Length <= perLine)
					{
						current = candidate;
						continue;
					}
					if (current.Length > 0)
					{
						result.Add(current);
					}
					string rest = word;
					while (rest.Length > perLine)
					{
						result.Add(rest.Substring(0, perLine));
						rest = rest.Substring(perLine);
					}
					current = rest;
				}
				result.Add(current);
			}
			return result;
		}

		private static string[] SplitLines(string text)
		{
			return (text ?? "").Replace("\r\n", "\n").Split('\n');
		}
	}
}
