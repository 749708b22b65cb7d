/*
 * Sell confirmation popup with a data grid of four active cells, a sell layout that shows the
 * payout and counts, and approve/cancel buttons. EnterDataMode fills the grid and payout and
 * starts counting. EnterReloadMode stops counting, shows the sell confirmation description and
 * relabels approve for a reload. The ReloadMode flag decides what approve does: it raises Reload
 * in reload mode and Approve otherwise. Message and processing modes hide the data and buttons and
 * show the caption's close button.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class GUISellDialog : GUICaptionDialog, IDataView<SellDialogModelData>, IReloadableDataView<SellDialogModelData>
	{
		private GUIDialogButtonLayout mButtons;
        /// <summary>
        /// Only EnterReloadMode sets this; data and message modes clear it, and processing mode
        /// leaves it unchanged.
        /// </summary>
        private bool ReloadMode;
        
		public GUISellDialog (PrivotiaApplicationBase app) : base(app,AppLayoutNames.Unity_Popup_Confirmation,app.NativeTerms.mobileApps.sell)
		{
			HasFill = true;
			Caption.CloseButton.OnClick += RaiseClose;
		}

		public event Action Approve;
		public event Action Cancel;
        public event Action Reload;

		public GUIHorizontalGrid Data
		{
			get;
			private set;
		}

		public GUISellDialogLayout SellLayout
		{
			get;
			private set;
		}

        public void EnterDataMode(SellDialogModelData data)
        {
            ReloadMode = false;
            SellLayout.StopCounting();
            mButtons.ApproveButton.SetTextResources(Game.Resources.SellDialogFont, TextAnchor.MiddleCenter,
            		Game.NativeTerms.mobileApps.sell);
            mButtons.CancelButton.SetTextResources(Game.Resources.SellDialogFont, TextAnchor.MiddleCenter,
              		Game.NativeTerms.mobileApps.cancel);
            mButtons.Visible = true;
            SellLayout.Visible = true;
            Data.Visible = true;
            Data.FillData(Game.Model.GetDataFromPosition(data.Position));
            // data.Price must be an AppBinaryBMOGetPriceResponse, or the cast throws.
            SellLayout.FillFromPayout((AppBinaryBMOGetPriceResponse)data.Price);
            SellLayout.StartCounting();
        }

		private void ApproveClick ()
		{
            if (ReloadMode)
            {
                if (Reload != null)
                {
                    Reload();
                }
                return;
            }
            if (Approve != null)
			{
				Approve();
			}
		}

		private void RaiseClose ()
		{
			if (Cancel != null)
			{
				Cancel();
			}
		}

		private void CancelClick ()
		{
			// Cancel hides the dialog before raising Cancel; the caption close button raises
			// Cancel without hiding it.
			PopBack();
			RaiseClose();
		}
		
		protected override void AddChildren ()
		{
			base.AddChildren ();
			ListPanel.AddChild(Data = new GUIHorizontalGrid(Game, string.Empty));
			Data.ActiveCells = 4;
			ListPanel.AddChild(SellLayout = new GUISellDialogLayout(Game, string.Empty));
			ListPanel.AddChild(mButtons = new GUIDialogButtonLayout(Game, string.Empty));
			mButtons.ApproveButton.OnClick += ApproveClick;
			mButtons.CancelButton.OnClick += CancelClick;
		}

		public override void SetFill ()
		{
			// The fill covers only the data grid.
			FillStart = Data.Position.yMin;
			FillEnd = Data.Position.yMax;
		}

		public override string GUIType
		{
			get 
			{
				return "SellDialog";
			}
		}

        /// <summary>
        /// The term argument is not used; the message is always the sell confirmation description.
        /// The grid data is cleared, so a later EnterDataMode must refill it.
        /// </summary>
        public void EnterReloadMode(string term)
        {
            SellLayout.StopCounting();
            SellLayout.ShowMesasge(Game.NativeTerms.downloadApp.sellConfirmationPopupDescription);
            mButtons.ApproveButton.SetTextResources(Game.Resources.SellDialogFont, TextAnchor.MiddleCenter,
            		Game.NativeTerms.downloadApp.TradeScreenPositionSellReload);
            mButtons.CancelButton.SetTextResources(Game.Resources.SellDialogFont, TextAnchor.MiddleCenter,
            		Game.NativeTerms.mobileApps.cancel);
            this.Caption.CloseButton.Visible = true;
            this.SellLayout.Visible = true;
            mButtons.Visible = true;
            Data.ClearData();
            ReloadMode = true;
        }

		/// <summary>
		/// Hides the grid and buttons, leaving the message in the sell layout and the caption close
		/// button as the way out.
		/// </summary>
		public void EnterMessageMode (string term)
		{
			ReloadMode = false;
			Data.Visible = false;
			SellLayout.StopCounting();
            SellLayout.ShowMesasge(term);
			mButtons.Visible = false;
			this.Caption.CloseButton.Visible = true;
		}

		public void MessageAndClose (string term, float delay)
		{
			ReloadMode = false;
			EnterMessageMode(term);
			PopBack(delay);
		}

        public void EnterProcessingMode(string term)
        {
            SellLayout.Visible = true;
            SellLayout.StartProcessing();
            Data.Visible = false;
            mButtons.Visible = false;
            this.Caption.CloseButton.Visible = true;
        }

		public void Initialize ()
		{

		}

		public void Open ()
		{
			this.Pop();
			// Opening clears the grid, so EnterDataMode has to follow to show a position.
			Data.ClearData();
		}

		public void Close ()
		{
            PopBack();
		}
	   

	}
}
