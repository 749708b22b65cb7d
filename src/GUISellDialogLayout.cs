using System;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The body of the sell dialog: the price the server offers for the position and the seconds
	/// it stays valid, or a message, or the processing state while the sale is sent.
	/// </summary>
	public class GUISellDialogLayout : GUIFractionLayoutPanel
	{
		private GUILabel mMessage;
		private GUILabel mPrice;
		private GUILabel mCountdown;
		private AppBinaryBMOGetPriceResponse mPriceData;
		private bool mCounting;
		private int mShownSeconds = -1;

		public GUISellDialogLayout(PrivotiaApplicationBase app, string name)
			: base(app, name, AppLayoutNames.Unity_Layout_Popup_Description)
		{
			AddChildAt(mMessage = new GUILabel(app, AppLayoutNames.Unity_Label_Description, string.Empty, app.Resources.SellDialogFont), 0f, 0f, 1f, 0.4f);
			AddChildAt(mPrice = new GUILabel(app, AppLayoutNames.Unity_Label_Payout, string.Empty, app.Resources.SellDialogFont), 0f, 0.4f, 1f, 0.3f);
			AddChildAt(mCountdown = new GUILabel(app, AppLayoutNames.Unity_Label_Time_Counter_Timer, string.Empty, app.Resources.TimeRemainingCountDown), 0f, 0.7f, 1f, 0.3f);
			mMessage.Alignment = TextAnchor.MiddleCenter;
			mMessage.WordWrap = true;
			mPrice.Alignment = TextAnchor.MiddleCenter;
			mCountdown.Alignment = TextAnchor.MiddleCenter;
		}

		/// <summary>
		/// Shows the offered price: "sell" and the amount.
		/// </summary>
		public void FillFromPayout(AppBinaryBMOGetPriceResponse price)
		{
			mPriceData = price;
			mMessage.SetResourceText(Game.NativeTerms.mobileApps.sell);
			mMessage.Visible = true;
			mPrice.Visible = true;
			if (price != null && price.price.HasValue)
			{
				mPrice.Text = Game.Model.FormatCurrency(price.price.Value);
			}
			else
			{
				mPrice.Text = "N/A";
			}
			mCountdown.Text = string.Empty;
		}

		/// <summary>
		/// Only the message: no price, no countdown.
		/// </summary>
		public void ShowMesasge(string term)
		{
			mMessage.SetResourceText(term);
			mMessage.Visible = true;
			mPrice.Visible = false;
			mCountdown.Text = string.Empty;
		}

		/// <summary>
		/// Counts the price's validity down, once a second.
		/// </summary>
		public void StartCounting()
		{
			mCounting = mPriceData != null;
			mShownSeconds = -1;
			ShowSecondsLeft();
		}

		public void StopCounting()
		{
			mCounting = false;
			mCountdown.Text = string.Empty;
		}

		public void StartProcessing()
		{
			StopCounting();
			mMessage.SetResourceText(Game.NativeTerms.mobileApps.processing);
			mMessage.Visible = true;
			mPrice.Visible = false;
		}

		/// <summary>
		/// The seconds the price is still valid for; at 0 the counting stops and the dialog's model
		/// offers a reload.
		/// </summary>
		private int SecondsLeft
		{
			get { return mPriceData == null ? 0 : mPriceData.SecondsLeft(DateTime.UtcNow); }
		}

		protected override void Update()
		{
			base.Update();
			if (mCounting)
			{
				ShowSecondsLeft();
			}
		}

		private void ShowSecondsLeft()
		{
			int seconds = SecondsLeft;
			if (seconds == mShownSeconds)
			{
				return;
			}
			mShownSeconds = seconds;
			mCountdown.Text = seconds.ToString();
			if (seconds <= 0)
			{
				mCounting = false;
			}
		}
	}
}
