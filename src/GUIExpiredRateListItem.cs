using System.Globalization;

namespace AssemblyCSharp
{
	/// <summary>
	/// An expired option's closing rate: asset, expiry date and rate, laid out like the expired
	/// rates' captions.
	/// </summary>
	public class GUIExpiredRateListItem : GUIExpiredListItemBase
	{
		public const int ColumnCount = 4;

		public GUIExpiredRateListItem(PrivotiaApplicationBase app, AppExpiredRatesInnerObject rate, GUIScrollList parentList)
			: base(app, AppLayoutNames.Unity_Expired_Captions, ColumnCount, rate)
		{
			mLabels[0].Text = rate.assetName ?? string.Empty;
			mLabels[1].Text = rate.endDateFormatted ?? string.Empty;
			if (rate.endRate.HasValue)
			{
				int digits = rate.tailDigits.HasValue ? rate.tailDigits.Value : 5;
				mLabels[2].Text = rate.endRate.Value.ToString("F" + digits, CultureInfo.InvariantCulture);
			}
			mLabels[3].Text = string.Empty;
		}
	}
}
