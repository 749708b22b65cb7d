using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// An expired option's closing rate: asset, expiry date and rate, laid out like the expired
	/// rates' captions.
	/// </summary>
	public class GUIExpiredRateListItem : GUIFractionLayoutPanel, IScrollListItem
	{
		public const int ColumnCount = 4;

		private GUIImage mBackground;
		private GUILabel[] mLabels = new GUILabel[ColumnCount];

		public GUIExpiredRateListItem(PrivotiaApplicationBase app, AppExpiredRatesInnerObject rate, GUIScrollList parentList)
			: base(app, FillName, AppLayoutNames.Unity_Expired_Captions)
		{
			Tag = rate;
			AddChildAt(mBackground = new GUIImage(app, FillName, app.Resources.SpriteSheetCommon.Unity_List_Item_Position.Name), 0f, 0f, 1f, 1f);
			mBackground.HorizontalStretch = true;
			mBackground.VerticalStretch = true;
			mBackground.Visible = false;
			for (int i = 0; i < ColumnCount; i++)
			{
				GUILabel label = new GUILabel(app, "Unity_Caption_" + (i + 1), string.Empty, app.Resources.BottomPositionContainerFont);
				label.Alignment = TextAnchor.MiddleCenter;
				label.TextClip = true;
				AddChildAt(label, (float)i / ColumnCount, 0f, 1f / ColumnCount, 1f);
				mLabels[i] = label;
			}
			mLabels[0].Text = rate.assetName ?? string.Empty;
			mLabels[1].Text = rate.endDateFormatted ?? string.Empty;
			if (rate.endRate.HasValue)
			{
				int digits = rate.tailDigits.HasValue ? rate.tailDigits.Value : 5;
				mLabels[2].Text = rate.endRate.Value.ToString("F" + digits, CultureInfo.InvariantCulture);
			}
			mLabels[3].Text = string.Empty;
		}

		/// <summary>
		/// Rows of the desk's list are drawn on the list's row background.
		/// </summary>
		public void DeclareAsMainView()
		{
			mBackground.Visible = true;
		}
	}
}
