using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Stands in the desk's platform area when there is nothing to trade: the market is closed or
	/// the chosen category lists no asset. It shows the caption the desk sets.
	/// </summary>
	public class GUINoTradingLayout : GUIFractionLayoutPanel
	{
		private GUIImage mBackground;
		private GUILabel mCaption;

		public GUINoTradingLayout(PrivotiaApplicationBase app, string layoutName)
			: base(app, layoutName, layoutName)
		{
			AddChildAt(mBackground = new GUIImage(app, FillName, app.Resources.SpriteSheetCommon.Unity_Black_bg.Name), 0f, 0f, 1f, 1f);
			AddChildAt(mCaption = new GUILabel(app, FillName, string.Empty, app.Resources.MainCaptionFont), 0.1f, 0.3f, 0.8f, 0.4f);
			mBackground.HorizontalStretch = true;
			mBackground.VerticalStretch = true;
			mCaption.Alignment = TextAnchor.MiddleCenter;
			mCaption.WordWrap = true;
		}

		/// <summary>
		/// Shows the text of the term (the no-trading or the empty-category caption).
		/// </summary>
		public void SetCaption(string term)
		{
			mCaption.SetResourceText(term);
		}
	}
}
