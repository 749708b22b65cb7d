using System.Globalization;

namespace AssemblyCSharp
{
	/// <summary>
	/// An expired binary position: its columns laid out like the expired captions
	/// ("Unity_Caption_1" ... of the expired caption layout), with the trade's result.
	/// </summary>
	public class GUIExpiredPositionListItem : GUIExpiredListItemBase
	{
		public const int ColumnCount = 11;

		public GUIExpiredPositionListItem(PrivotiaApplicationBase app, AppExpiredBinaryPosition position, GUIScrollList parentList)
			: base(app, AppLayoutNames.Unity_Layout_Captions_Expired_Position, ColumnCount, position)
		{
			Fill(position);
		}

		/// <summary>
		/// The position is won when the expiry rate lies on its side of the strike; the payout
		/// column shows what it paid.
		/// </summary>
		private void Fill(AppExpiredBinaryPosition position)
		{
			AppPlatformAssetData asset = position.assetId.HasValue ? Game.Model.GetAssetById(position.assetId.Value) : null;
			int digits = asset != null && asset.tailDigits.HasValue ? asset.tailDigits.Value : 5;
			string rateFormat = "F" + digits;
			AppPlatformMobileTerms terms = Game.NativeTerms.mobileApps;
			mLabels[0].Text = position.id.HasValue ? position.id.Value.ToString() : string.Empty;
			mLabels[1].Text = asset != null ? asset.name : string.Empty;
			mLabels[2].SetResourceText(position.position == "put" ? terms.put : terms.call);
			mLabels[3].Text = position.rate.HasValue ? position.rate.Value.ToString(rateFormat, CultureInfo.InvariantCulture) : string.Empty;
			mLabels[4].Text = position.expiryRate.HasValue ? position.expiryRate.Value.ToString(rateFormat, CultureInfo.InvariantCulture) : string.Empty;
			if (position.dateTimestamp.HasValue)
			{
				mLabels[5].Text = Game.Model.Time.FormatDateTime(GameCommon.UnixTimeStampToDateTime(position.dateTimestamp.Value), "dd/MM HH:mm:ss");
			}
			if (position.ExpiredOption != null && position.ExpiredOption.endDateTimestamp.HasValue)
			{
				mLabels[6].Text = Game.Model.Time.FormatDateTime(GameCommon.UnixTimeStampToDateTime(position.ExpiredOption.endDateTimestamp.Value), "dd/MM HH:mm:ss");
			}
			mLabels[7].Text = position.amount.HasValue ? Game.Model.FormatCurrency(position.amount.Value) : string.Empty;
			mLabels[8].Text = position.payout.HasValue ? Game.Model.FormatCurrency(position.payout.Value) : string.Empty;
			mLabels[9].Text = Result(position);
			mLabels[10].Text = string.Empty;
		}

		/// <summary>
		/// "won", "lost" or "tie" from the strike and expiry rates.
		/// </summary>
		private static string Result(AppExpiredBinaryPosition position)
		{
			if (!position.rate.HasValue || !position.expiryRate.HasValue)
			{
				return string.Empty;
			}
			if (position.expiryRate.Value == position.rate.Value)
			{
				return "tie";
			}
			bool up = position.expiryRate.Value > position.rate.Value;
			return up == (position.position != "put") ? "won" : "lost";
		}
	}
}
