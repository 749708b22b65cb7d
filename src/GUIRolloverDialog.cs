/*
 * Rollover confirmation popup showing a position's data grid, a rate panel, an option combo and
 * approve/cancel buttons. EnterDataMode resolves the game logic for the position's game id and
 * requires it to implement IRollover. It then takes the logic's streaming asset, fills the three
 * panels and preselects the first option, reporting it through OptionSelect. The dialog holds at
 * most one streaming asset and ends it on Close, on MessageAndClose and before taking a new one.
 * Message and processing modes hide everything but the combo.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class GUIRolloverDialog : GUICaptionDialog, IDataView<RolloverDialogData>, IDataViewInput, IMVCItem, 
	    	IOptionInput
	{
		private GUIHorizontalGrid mGrid;
		private GUIRateLayout mRate;
		private GUIGridComboLayout mRolloverCombo;
		private GameLogicBase mCurrentGame;
		private IRollover mRollover;
		private RolloverDialogData mData;
		private GUIDialogButtonLayout mButtons;
		private GameStreamingAsset mAsset;

        public event Action<AppPlatformOptionBase> OptionSelect;
		public event Action Approve;
		public event Action Cancel;

		public GUIRolloverDialog (PrivotiaApplicationBase app) : base (app, AppLayoutNames.Unity_Popup_Confirmation,
            app.NativeTerms.mobileApps.rollover)
		{
			Caption.CloseButton.OnClick += RaiseClose;

            // mRolloverCombo is only assigned in AddChildren, so this line needs AddChildren to
            // have run before the constructor body.
            mRolloverCombo.Combo.ItemSelected += optionSelected;

            mRolloverCombo.SetFontInfo(app.Resources.RollOverDialogComboCaptionFont, app.Resources.RollOverDialogComboFont);
            
            HasFill = true;
		}

        private void optionSelected(object sender, GameItemSelectedEventArgs e)
        {
            if (e.Item == null)
            {
                if (OptionSelect != null)
                {
                    OptionSelect(null);
                }
                return;
            }
            // The item's Tag must hold an AppPlatformOptionBase; a null item is forwarded as a
            // null option.
            AppPlatformOptionBase option = (AppPlatformOptionBase)(e.Item.Tag);
            if (OptionSelect != null)
            {
                OptionSelect(option);
            }
        }

		private void RaiseClose ()
		{
			if (Cancel != null)
			{
				Cancel();
			}
		}

		protected override void AddChildren ()
		{
			base.AddChildren ();
			ListPanel.AddChild(mGrid = new GUIHorizontalGrid(Game, string.Empty));
			ListPanel.AddChild(mRate = new GUIRateLayout(Game, string.Empty));
			ListPanel.AddChild(mRolloverCombo = new GUIGridComboLayout(Game, string.Empty));
			ListPanel.AddChild(mButtons = new GUIDialogButtonLayout(Game, string.Empty));

            mButtons.ApproveButton.SetTextResources(Game.Resources.RollOverDialogFont, TextAnchor.MiddleCenter,
            		Game.NativeTerms.mobileApps.approve);
			mButtons.CancelButton.SetTextResources(Game.Resources.RollOverDialogFont, TextAnchor.MiddleCenter,
            		Game.NativeTerms.mobileApps.cancel);

			mButtons.ApproveButton.OnClick += ApproveClick;
			mButtons.CancelButton.OnClick += CancelClick;
		}

		public override void SetFill ()
		{
			// The fill area runs from the top of the grid to the bottom of the rate panel, leaving
			// the combo and buttons outside it.
			FillStart = mGrid.Position.yMin;
			FillEnd = mRate.Position.yMax;
		}

		private void ApproveClick ()
		{
            if (Approve != null)
			{
				Approve();
			}
		}

		private void CancelClick ()
		{
			// The Cancel button hides the dialog before raising Cancel, whereas the caption's
			// close button only raises Cancel.
			PopBack();
			RaiseClose();
		}

        public void EnterMessageMode(string term)
        {
            mGrid.Visible = false;
            mRate.Visible = false;
            mRolloverCombo.Visible = true;
            mButtons.Visible = false;
            mRolloverCombo.FillFromMessage(term);
        }

		private void ResolveGame ()
		{
			if (mData == null)
			{
				mCurrentGame = null;
				mRollover = null;
				return;
			}
			mCurrentGame = Game.Model.GetGameLogic(mData.Position.GameId);
			if (mCurrentGame == null)
			{
				mRollover = null;
				return;
			}
			mRollover = mCurrentGame as IRollover;
		}

		public void MessageAndClose (string term, float delay)
		{
			EnterMessageMode(term);
            // The popup hides after the delay, but the streaming asset is released at once.
            PopBack(delay);
			closeStreamingAsset();
		}

		private void closeStreamingAsset ()
		{
			if (mAsset != null)
			{
				mAsset.OnEnd();
				mAsset = null;
			}
		}

		public void EnterDataMode (RolloverDialogData data)
		{
			mData = data;
			ResolveGame();
			// If the game logic is missing or is not an IRollover, or it yields no streaming
			// asset, the call returns and leaves the panels as they were.
			if (mCurrentGame == null || mRollover == null)
			{
				return;
			}
			closeStreamingAsset();
			GameStreamingAsset asset = mCurrentGame.StreamingAssetFromPosition(mData.Position);
			if (asset == null)
			{
                return;
			}
            mButtons.Visible = true;
			mAsset = asset;
			mRate.FillFromData(asset, data.Direction);
			mGrid.FillData(mCurrentGame.PresentableDataFromPosition(mData.Position));
			mRolloverCombo.FillFromRolloverData(mData.Position);

			mGrid.Visible = true;
			mRate.Visible = true;
			mRolloverCombo.Visible = true;

			// With no rollover options the no-future-time message is shown and the dialog hides
			// after 2 seconds. Otherwise index 0 is selected and the handler is called directly,
			// so OptionSelect receives the first option.
			if (mRolloverCombo.Combo.Items.Count == 0)
			{
					MessageAndClose(Game.NativeTerms.downloadApp.NoFutureTimeError, 2f);
			}
			else 
			{
				mRolloverCombo.Combo.SelectedIndex = 0;
				this.optionSelected(mRolloverCombo.Combo, new GameItemSelectedEventArgs(0,
    			    mRolloverCombo.Combo.Items.GetItem(0)));
			}
                        
		}

        public void EnterProcessingMode(string term)
        {
            GameLogger.ErrorLog("enter proccesing rollover");
            mGrid.Visible = false;
            mRate.Visible = false;
            mButtons.Visible = false;
            mRolloverCombo.Visible = true;
            mRolloverCombo.EnterProccessingMode();
        }

		public void Open ()
		{
			// The selection is reset to -1 before showing, so no choice carries over from an
			// earlier opening until EnterDataMode picks one.
			mRolloverCombo.Combo.SelectedIndex = -1;
			this.Pop();
		}

		public void Close ()
		{
            PopBack();
			closeStreamingAsset();
		}

		public override void AnimatePopBack (GUIComponentAnimation animation)
		{
			base.AnimatePopBack(animation);
			mRolloverCombo.Combo.Items.PopBack();
		}

		public void Initialize ()
		{
            
		}

		public override string GUIType
		{
			get 
			{
				return "rolloverdialog";
			}
		}
	}
}
