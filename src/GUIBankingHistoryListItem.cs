using System;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// One transaction of the banking history: its date, type, amount and status. A click opens
	/// the receipt row below it.
	/// </summary>
	public class GUIBankingHistoryListItem : GUIDataListItemBase
	{
		/// <summary>
		/// The layout document of a history row.
		/// </summary>
		public const string RowLayoutName = "Unity_Layout_Banking_History_Row";

		private const string DateFormat = "dd/MM/yyyy HH:mm";

		public GUIBankingHistoryListItem(PrivotiaApplicationBase app, AppTransactionHistoryData item)
			: base(app, string.Empty, RowLayoutName)
		{
			BankingHistoryItem = item;
			GUILabel date;
			GUILabel type;
			GUILabel amount;
			GUILabel status;
			AddChild(new GUIImage(app, AppLayoutNames.Unity_Image_Transaction, app.Resources.SpriteSheetCommon.Unity_Image_Transaction.Name));
			AddChild(date = new GUILabel(app, AppLayoutNames.Unity_Label_Data, string.Empty, app.Resources.AssetRowFont));
			AddChild(type = new GUILabel(app, AppLayoutNames.Unity_Label_Text, string.Empty, app.Resources.AssetRowFont));
			AddChild(amount = new GUILabel(app, AppLayoutNames.Unity_Label_Amount, string.Empty, app.Resources.AssetRowFont));
			AddChild(status = new GUILabel(app, AppLayoutNames.Unity_Label_Description, string.Empty, app.Resources.AssetRowFadeFont));
			date.Alignment = TextAnchor.MiddleLeft;
			type.Alignment = TextAnchor.MiddleLeft;
			amount.Alignment = TextAnchor.MiddleRight;
			status.Alignment = TextAnchor.MiddleRight;

			IPlatformConnection connection = app.Model.Connection;
			if (item.date.HasValue)
			{
				date.Text = connection.Time.FormatDateTime(item.date.Value, DateFormat);
			}
			type.SetResourceText(TypeTerm(app, item.type));
			if (item.amount.HasValue)
			{
				amount.Text = connection.FormatCurrency(item.amount.Value, item.currency);
			}
			if (item.status != null)
			{
				status.SetResourceText(item.status);
			}
		}

		/// <summary>
		/// The transaction the row shows; its receipt row asks for the receipt by its id and type.
		/// </summary>
		public AppTransactionHistoryData BankingHistoryItem
		{
			get; private set;
		}

		/// <summary>
		/// The term of a transaction type: deposit and withdrawal have their own; any other type
		/// is shown as it came.
		/// </summary>
		private static string TypeTerm(PrivotiaApplicationBase app, string type)
		{
			if (string.Equals(type, "deposit", StringComparison.OrdinalIgnoreCase))
			{
				return app.NativeTerms.downloadApp.BankingHistoryDeposit;
			}
			if (string.Equals(type, "withdrawal", StringComparison.OrdinalIgnoreCase))
			{
				return app.NativeTerms.downloadApp.BankingHistoryWithdrawal;
			}
			return type ?? string.Empty;
		}
	}
}
