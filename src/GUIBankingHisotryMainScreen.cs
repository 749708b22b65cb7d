using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The banking history page: the filter bar (from, to, type), and the transactions found,
	/// newest first, each followed by its receipt row that a click on the transaction opens. The
	/// history is asked for when the page is shown and on every filter change; only the latest
	/// request may fill the list. Logging out empties it.
	/// </summary>
	public class GUIBankingHisotryMainScreen : GUILayoutPanel, IMVCItem
	{
		private GUILabel mCaption;
		private GUIBankingHistorySelection mSelection;
		private GUIScrollList mList;
		private GUILoadingAnimation mLoading;
		private AppTransactionHistoryData mRequest;

		public GUIBankingHisotryMainScreen(PrivotiaApplicationBase app, string layoutName) : base(app, layoutName)
		{
			AddChild(mCaption = new GUILabel(app, AppLayoutNames.Unity_Label_Screen_Caption, string.Empty, app.Resources.MainCaptionFont));
			mCaption.Alignment = TextAnchor.MiddleLeft;
			mCaption.SetResourceText(app.NativeTerms.downloadApp.MainScreenIconBankingHistory);
			AddChild(mSelection = new GUIBankingHistorySelection(app, AppLayoutNames.Unity_Combo_Container_expired));
			AddChild(mList = new GUIScrollList(app, AppLayoutNames.Unity_Scrollable_Area));
			AddChild(mLoading = new GUILoadingAnimation(app, AppLayoutNames.Unity_Loading_Round_small, app.Resources.SpriteSheetCommon.Unity_Loading_Round_small.Name));
			mLoading.Visible = false;

			mSelection.Requery += Requery;
			mList.OnItemSelected += ItemSelected;
			OnVisibleChanged += VisibleChanged;
		}

		public void Initialize()
		{
			Game.Model.Connection.OnLoggedOut += LoggedOut;
		}

		private void VisibleChanged()
		{
			if (Visible)
			{
				Requery();
			}
		}

		/// <summary>
		/// Asks for the history of the chosen dates and type; nothing while hidden or logged out.
		/// </summary>
		private void Requery()
		{
			if (!Visible || !Game.Model.Connection.IsLoggedIn)
			{
				return;
			}
			mRequest = new AppTransactionHistoryData(mSelection.From.Selection, mSelection.To.Selection, SelectedType());
			mList.Clear(true);
			mLoading.Visible = true;
			Game.Model.BankingModel.RequestBankingHistory(mRequest, HistoryDone);
		}

		/// <summary>
		/// The type of the chosen filter item; all transactions when none is chosen.
		/// </summary>
		private string SelectedType()
		{
			object tag = mSelection.Transaction.SelectedTag;
			TranscationTypeData type = tag as TranscationTypeData;
			if (type != null)
			{
				return type.Type;
			}
			return tag as string ?? string.Empty;
		}

		/// <summary>
		/// Each transaction goes in as a row followed by its receipt row; the row knows where its
		/// receipt row is. A failed request shows the server's message.
		/// </summary>
		private void HistoryDone(AppTransactionHistoryData request)
		{
			if (request != mRequest)
			{
				return;
			}
			mRequest = null;
			mLoading.Visible = false;
			if (request.Errors != null)
			{
				Game.Model.ShowNotification("error", request.Errors);
				return;
			}
			if (request.Transactions == null)
			{
				return;
			}
			List<GUIComponent> rows = new List<GUIComponent>();
			foreach (AppTransactionHistoryData transaction in request.Transactions)
			{
				if (transaction == null || !transaction.transactionId.HasValue)
				{
					continue;
				}
				GUIBankingHistoryListItem row = new GUIBankingHistoryListItem(Game, transaction);
				GUIBankingHistoryCollapseItem receipt = new GUIBankingHistoryCollapseItem(Game);
				row.SetCollapseItem(receipt, rows.Count + 1);
				rows.Add(row);
				rows.Add(receipt);
			}
			mList.SetItems(rows, true);
		}

		private void ItemSelected(object sender, GameItemSelectedEventArgs e)
		{
			IScrollListCollapseItem row = e.Item as IScrollListCollapseItem;
			if (row != null && row.CollapseIndex != -1)
			{
				mList.ToogleCollapse(row.CollapseIndex);
			}
		}

		private void LoggedOut(object sender, EventArgs e)
		{
			mRequest = null;
			mLoading.Visible = false;
			mList.Clear(true);
		}
	}
}
