using System;
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A row of the open-position list that follows its asset's live rate: the position's columns
	/// laid out like the list's captions ("Unity_Caption_1" ... of the caption layout), the live
	/// rate, and the sell, double-up and rollover buttons where the game allows them now.
	/// </summary>
	public abstract class GUIStreamingListItemBase : GUIFractionLayoutPanel, IScrollListItem
	{
		public const int ColumnCount = 13;

		protected const int ColumnPositionId = 0;
		protected const int ColumnAsset = 1;
		protected const int ColumnStrikeRate = 2;
		protected const int ColumnRate = 3;
		protected const int ColumnCallPut = 4;
		protected const int ColumnTime = 5;
		protected const int ColumnExpiry = 6;
		protected const int ColumnInvestment = 7;
		protected const int ColumnPayout = 8;
		protected const int ColumnSell = 9;
		protected const int ColumnDoubleUp = 10;
		protected const int ColumnRollover = 11;
		protected const int ColumnState = 12;

		private GUILabel[] mLabels = new GUILabel[ColumnCount];
		private GUIButton mSell;
		private GUIButton mDoubleUp;
		private GUIButton mRollover;
		private GUIImage mState;
		private GUIImage mBackground;

		protected GUIStreamingListItemBase(PrivotiaApplicationBase app, AppPlatformPositionBase position, GUIScrollList parentList)
			: base(app, FillName, AppLayoutNames.Unity_Layout_Captions_Binary)
		{
			StreamPosition = position;
			Tag = position;
			Logic = app.Model.GetGameLogic(position.GameId);
			AddChildAt(mBackground = new GUIImage(app, FillName, app.Resources.SpriteSheetCommon.Unity_List_Item_Position.Name), 0f, 0f, 1f, 1f);
			mBackground.HorizontalStretch = true;
			mBackground.VerticalStretch = true;
			mBackground.Visible = false;
			GameFontInfo font = app.Resources.BottomPositionContainerFont;
			for (int i = 0; i < ColumnCount; i++)
			{
				if (i == ColumnSell || i == ColumnDoubleUp || i == ColumnRollover || i == ColumnState)
				{
					continue;
				}
				GUILabel label = new GUILabel(app, CellName(i), string.Empty, font);
				label.Alignment = TextAnchor.MiddleCenter;
				label.TextClip = true;
				AddCell(label, i);
				mLabels[i] = label;
			}
			AddCell(mSell = CreateButton(app, ColumnSell, app.NativeTerms.mobileApps.sell), ColumnSell);
			AddCell(mDoubleUp = CreateButton(app, ColumnDoubleUp, app.NativeTerms.mobileApps.doubleup), ColumnDoubleUp);
			AddCell(mRollover = CreateButton(app, ColumnRollover, app.NativeTerms.mobileApps.rollover), ColumnRollover);
			AddCell(mState = new GUIImage(app, CellName(ColumnState), null), ColumnState);
			mSell.OnClick += SellClick;
			mDoubleUp.OnClick += DoubleUpClick;
			mRollover.OnClick += RolloverClick;

			if (Logic != null)
			{
				CurrentAsset = Logic.StreamingAssetFromPosition(position);
			}
			FillColumns();
			DoButtons();
		}

		/// <summary>
		/// The caption element the column sits in.
		/// </summary>
		protected static string CellName(int column)
		{
			return "Unity_Caption_" + (column + 1);
		}

		private void AddCell(GUIComponent cell, int column)
		{
			AddChildAt(cell, (float)column / ColumnCount, 0f, 1f / ColumnCount, 1f);
		}

		private GUIButton CreateButton(PrivotiaApplicationBase app, int column, string term)
		{
			GUIButton button = new GUIButton(app, CellName(column), app.Resources.SpriteSheetCommon.Unity_Button_TAB_middle.Name,
			                                 app.Resources.SpriteSheetCommon.Unity_Button_TAB_middle_Active.Name);
			button.SetTextResources(app.Resources.BottomPositionContainerFont, TextAnchor.MiddleCenter, term);
			return button;
		}

		protected GameLogicBase Logic { get; private set; }

		/// <summary>
		/// Rows have no detail row to fold away, so they are never collapsed.
		/// </summary>
		public bool IsCollapsed
		{
			get { return false; }
		}

		/// <summary>
		/// The live stream of the position's asset (null when the streamer is not ready).
		/// </summary>
		public GameStreamingAsset CurrentAsset { get; private set; }

		public AppPlatformPositionBase StreamPosition { get; private set; }

		/// <summary>
		/// Rows of a list other than the desk's are drawn on the list's row background.
		/// </summary>
		public void DeclareAsSecondaryView()
		{
			mBackground.Visible = true;
		}

		/// <summary>
		/// The call/put side as the game sees it.
		/// </summary>
		protected abstract GamePositionDirection Direction { get; }

		protected abstract decimal? Amount { get; }

		protected abstract string PositionIdText { get; }

		protected abstract DateTime? Expiry { get; }

		/// <summary>
		/// Shows each button only when its action is possible at the current rate.
		/// </summary>
		public void DoButtons()
		{
			decimal? rate = CurrentAsset == null ? null : CurrentAsset.CurrentRate;
			AppBinaryGame binary = Logic as AppBinaryGame;
			IDoubleup doubleUp = Logic as IDoubleup;
			bool canAct = rate.HasValue;
			mSell.Visible = canAct && binary != null && binary.CanSell(StreamPosition, rate.Value);
			mRollover.Visible = canAct && binary != null && binary.CanRollover(StreamPosition, rate.Value);
			mDoubleUp.Visible = canAct && doubleUp != null && doubleUp.CanDoubleUp(StreamPosition, rate.Value);
		}

		protected void SetColumn(int column, string text)
		{
			if (mLabels[column] != null)
			{
				mLabels[column].Text = text;
			}
		}

		/// <summary>
		/// The columns that do not change with the rate.
		/// </summary>
		protected virtual void FillColumns()
		{
			AppPlatformPositionBase position = StreamPosition;
			SetColumn(ColumnPositionId, PositionIdText);
			AppPlatformAssetData asset = CurrentAsset == null ? null : Game.Model.GetAssetById(CurrentAsset.AssetIntId);
			SetColumn(ColumnAsset, asset != null ? asset.name : string.Empty);
			SetColumn(ColumnStrikeRate, FormatRate(position.GetRate(), asset));
			mLabels[ColumnCallPut].SetResourceText(Direction == GamePositionDirection.Put ? Game.NativeTerms.mobileApps.put : Game.NativeTerms.mobileApps.call);
			SetColumn(ColumnTime, Game.Model.Time.FormatDateTime(position.GetTakenTime(), "HH:mm:ss"));
			DateTime? expiry = Expiry;
			SetColumn(ColumnExpiry, expiry.HasValue ? Game.Model.Time.FormatDateTime(expiry.Value, "HH:mm:ss") : string.Empty);
			decimal? amount = Amount;
			SetColumn(ColumnInvestment, amount.HasValue ? Game.Model.FormatCurrency(amount.Value) : string.Empty);
			string payout = string.Empty;
			if (amount.HasValue && Logic != null)
			{
				foreach (AppPresentableData cell in Logic.PresentableDataFromPosition(position))
				{
					if (cell.Term == Game.NativeTerms.mobileApps.payout)
					{
						payout = cell.Data;
					}
				}
			}
			SetColumn(ColumnPayout, payout);
			ShowRate();
		}

		private string FormatRate(decimal rate, AppPlatformAssetData asset)
		{
			int digits = asset != null && asset.tailDigits.HasValue ? asset.tailDigits.Value : 5;
			return rate.ToString("F" + digits, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The live rate, and the arrow of whether the position is in the money at it.
		/// </summary>
		private void ShowRate()
		{
			decimal? rate = CurrentAsset == null ? null : CurrentAsset.CurrentRate;
			if (!rate.HasValue)
			{
				SetColumn(ColumnRate, "N/A");
				mState.DrawableName = null;
				return;
			}
			AppPlatformAssetData asset = Game.Model.GetAssetById(CurrentAsset.AssetIntId);
			SetColumn(ColumnRate, FormatRate(rate.Value, asset));
			decimal strike = StreamPosition.GetRate();
			bool winning = Direction == GamePositionDirection.Put ? rate.Value < strike : rate.Value > strike;
			if (rate.Value == strike)
			{
				mState.DrawableName = Game.Resources.SpriteSheetCommon.Unity_Grey_AssetArrow.Name;
			}
			else
			{
				mState.DrawableName = winning ? Game.Resources.SpriteSheetCommon.Unity_Green_AssetArrow.Name : Game.Resources.SpriteSheetCommon.Unity_Red_AssetArrow.Name;
			}
		}

		protected override void Update()
		{
			base.Update();
			if (CurrentAsset != null)
			{
				CurrentAsset.Update();
			}
			ShowRate();
		}

		private void SellClick()
		{
			Game.Model.SellModel.StartSell(StreamPosition);
		}

		private void DoubleUpClick()
		{
			decimal? rate = CurrentAsset == null ? null : CurrentAsset.CurrentRate;
			if (!rate.HasValue)
			{
				return;
			}
			Game.Model.SimpleDoubleupModel.StartDoubleUp(new DoubleUpDialogData(StreamPosition, Direction, rate.Value));
		}

		private void RolloverClick()
		{
			Game.Model.SimpleRolloverModel.StartRollover(new RolloverDialogData(StreamPosition, Direction));
		}
	}
}
