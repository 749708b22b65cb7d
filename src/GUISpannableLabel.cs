using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A line made of spans, each a text in its own font or an image, drawn side by side and
	/// aligned as a whole by Align. SetItemValue changes a span: the text of a text span, the
	/// drawable name of an image span (an image is as high as the line and square).
	/// </summary>
	public class GUISpannableLabel : GUILabel
	{
		private class Span
		{
			public string Value;
			public GameFontInfo Font;
			public GUIImage Image;
		}

		private List<Span> mSpans = new List<Span>();

		public GUISpannableLabel(PrivotiaApplicationBase app, string name)
			: base(app, name, string.Empty, null)
		{
			Align = TextAnchor.MiddleLeft;
		}

		public TextAnchor Align { get; set; }

		public void AddImageSpan(string drawableName)
		{
			Span span = new Span();
			span.Image = new GUIImage(Game, string.Empty, drawableName, true);
			mSpans.Add(span);
		}

		public void AddStringSpan(string text, GameFontInfo font)
		{
			Span span = new Span();
			span.Value = text;
			span.Font = font;
			mSpans.Add(span);
		}

		public void SetItemValue(int index, string value)
		{
			Span span = mSpans[index];
			if (span.Image != null)
			{
				span.Image.DrawableName = value;
			}
			else
			{
				span.Value = value;
			}
		}

		protected override void OnGUI()
		{
			if (Event.current.type != EventType.Repaint)
			{
				return;
			}
			DrawBackground();
			Rect position = Position;
			float[] widths = new float[mSpans.Count];
			GUIStyle[] styles = new GUIStyle[mSpans.Count];
			float total = 0f;
			for (int i = 0; i < mSpans.Count; i++)
			{
				Span span = mSpans[i];
				if (span.Image != null)
				{
					widths[i] = span.Image.DrawableName == null ? 0f : position.height;
				}
				else
				{
					styles[i] = CreateStyle(span.Font ?? Font, (span.Font ?? Font).Size);
					styles[i].alignment = TextAnchor.MiddleLeft;
					styles[i].wordWrap = false;
					widths[i] = string.IsNullOrEmpty(span.Value) ? 0f : styles[i].CalcSize(new GUIContent(DisplayText(span.Value))).x;
				}
				total += widths[i];
			}
			float x = position.x;
			switch (Align)
			{
			case TextAnchor.UpperCenter:
			case TextAnchor.MiddleCenter:
			case TextAnchor.LowerCenter:
				x = position.center.x - total / 2f;
				break;
			case TextAnchor.UpperRight:
			case TextAnchor.MiddleRight:
			case TextAnchor.LowerRight:
				x = position.xMax - total;
				break;
			}
			for (int i = 0; i < mSpans.Count; i++)
			{
				Rect r = new Rect(x, position.y, widths[i], position.height);
				x += widths[i];
				if (widths[i] <= 0f)
				{
					continue;
				}
				Span span = mSpans[i];
				if (span.Image != null)
				{
					span.Image.Position = r;
					span.Image.DoGUI();
				}
				else
				{
					DrawText(r, DisplayText(span.Value), styles[i]);
				}
			}
		}
	}
}
