using System;
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A rate on a coloured arrow: each new rate set as Text is compared with the one before it,
	/// and the background shows the up or down drawable, or the grey one until the rate has moved
	/// (and for a text that is not a number). The last
	/// TailDigits digits are drawn in the font's big size.
	/// </summary>
	public class GUIRateLabel : GUILabel
	{
		private GUIImage mBackground;
		private string mLastText;
		private decimal? mLastRate;
		private int mDirection;

		public GUIRateLabel(PrivotiaApplicationBase app, string name, string text, string fontName, int bigSize, Color color, int size)
			: base(app, name, text, new GameFontInfo(fontName, size, color))
		{
			Font.BigSize = bigSize;
			mBackground = new GUIImage(app, string.Empty, null);
			mBackground.HorizontalStretch = true;
			mBackground.VerticalStretch = true;
			Alignment = TextAnchor.MiddleCenter;
		}

		public string CurrencyBackgroundDrawableUp { get; set; }

		public string CurrencyBackgroundDrawableDown { get; set; }

		public string CurrencyBackgroundDrawableGrey { get; set; }

		/// <summary>
		/// The arrow background drawn flipped left to right.
		/// </summary>
		public bool MirrorBackground { get; set; }

		/// <summary>
		/// How many of the last digits are drawn big (the pips).
		/// </summary>
		public int TailDigits { get; set; }

		protected override void OnGUI()
		{
			if (Event.current.type != EventType.Repaint)
			{
				return;
			}
			TrackRate();
			mBackground.DrawableName = mDirection > 0 ? CurrencyBackgroundDrawableUp : mDirection < 0 ? CurrencyBackgroundDrawableDown : CurrencyBackgroundDrawableGrey;
			mBackground.Mirror = MirrorBackground;
			mBackground.Position = Position;
			mBackground.DoGUI();
			string text = DisplayText(Text);
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			int tail = Math.Min(Math.Max(TailDigits, 0), text.Length);
			string head = text.Substring(0, text.Length - tail);
			string end = text.Substring(text.Length - tail);
			GUIStyle headStyle = CreateStyle(Font, Font.Size);
			GUIStyle endStyle = CreateStyle(Font, Font.BigSize > 0 ? Font.BigSize : Font.Size);
			headStyle.alignment = TextAnchor.MiddleLeft;
			endStyle.alignment = TextAnchor.MiddleLeft;
			float headWidth = headStyle.CalcSize(new GUIContent(head)).x;
			float endWidth = end.Length == 0 ? 0f : endStyle.CalcSize(new GUIContent(end)).x;
			float x = Position.center.x - (headWidth + endWidth) / 2f;
			DrawText(new Rect(x, Position.y, headWidth, Position.height), head, headStyle);
			DrawText(new Rect(x + headWidth, Position.y, endWidth, Position.height), end, endStyle);
		}

		/// <summary>
		/// Compares a new rate text with the previous rate.
		/// </summary>
		private void TrackRate()
		{
			string text = Text;
			if (text == mLastText)
			{
				return;
			}
			mLastText = text;
			decimal rate;
			if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out rate))
			{
				mLastRate = null;
				mDirection = 0;
				return;
			}
			if (mLastRate.HasValue)
			{
				mDirection = rate > mLastRate.Value ? 1 : rate < mLastRate.Value ? -1 : mDirection;
			}
			mLastRate = rate;
		}
	}
}
