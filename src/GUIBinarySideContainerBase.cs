using System;
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The right-hand column of a binary platform: Call and Put, the payout of the selected option
	/// for the chosen stake, the traders' choice of the asset, and, once the option no longer takes
	/// positions, the prompt to move to the next option in place of the payout.
	/// </summary>
	public abstract class GUIBinarySideContainerBase : GUIFractionLayoutPanel
	{
		protected GUIPositionButton mCall;
		protected GUIPositionButton mPut;

		/// <summary>
		/// The "option sale ended, next" prompt; the platform hooks its OnClick.
		/// </summary>
		public GUINextOptionContainer mNextOption;

		private GUIPayoutContainerBinary mPayout;
		private GUITradersChoice mTradersChoice;
		private AppPlatformAssetData mAsset;
		private AppPlatformOptionBase mOption;
		private decimal mPrice = -1;
		private bool mSaleEnded;

		protected GUIBinarySideContainerBase(PrivotiaApplicationBase app, string layoutName, GUIContainerPlatformBinary platform)
			: base(app, layoutName, layoutName)
		{
			AddChildAt(mCall = CreateCallButton(app), 0f, 0f, 1f, 0.3f);
			AddChildAt(mPayout = new GUIPayoutContainerBinary(app), 0f, 0.3f, 1f, 0.25f);
			AddChildAt(mNextOption = new GUINextOptionContainer(app, platform), 0f, 0.3f, 1f, 0.25f);
			AddChildAt(mPut = CreatePutButton(app), 0f, 0.55f, 1f, 0.3f);
			AddChildAt(mTradersChoice = new GUITradersChoice(app, AppLayoutNames.Unity_Container_Traders_Choice), 0f, 0.85f, 1f, 0.15f);
			mNextOption.Visible = false;
			mCall.OnClick += CallClick;
			mPut.OnClick += PutClick;
			app.Model.Connection.OnPositionDataRefresh += (sender, e) => RefreshTradersChoice();
		}

		public event EventHandler OnCallPress;

		public event EventHandler OnPutPress;

		protected virtual GUIPositionButton CreateCallButton(PrivotiaApplicationBase app)
		{
			return GUIPositionButton.CreateBinaryCallButton(app, AppLayoutNames.Unity_PAIRS_Label_Call);
		}

		protected virtual GUIPositionButton CreatePutButton(PrivotiaApplicationBase app)
		{
			return GUIPositionButton.CreateBinaryPutButton(app, AppLayoutNames.Unity_PAIRS_Btn_Put);
		}

		/// <summary>
		/// The asset and its stream; the digits are those its rates show.
		/// </summary>
		public virtual void SetAsset(AppPlatformAssetData asset, GameStreamingAsset stream, int tailDigits, int pipTailDigits)
		{
			mAsset = asset;
			RefreshTradersChoice();
		}

		/// <summary>
		/// The option (or sixty-second rule) a press trades; additional holds the sixty-second
		/// expiry. Null means no trade can be offered.
		/// </summary>
		public void SelectOption(AppPlatformOptionBase option, object[] additional)
		{
			mOption = option;
			mSaleEnded = false;
			RefreshSaleState();
			RefreshPayout();
		}

		public void SelectPrice(decimal price)
		{
			mPrice = price;
			RefreshPayout();
		}

		/// <summary>
		/// True while the selected option takes positions (a binary option stops noPositionTime
		/// minutes before its end).
		/// </summary>
		private bool IsOptionOpen
		{
			get
			{
				if (mOption == null)
				{
					return false;
				}
				AppPlatformBinaryOption binary = mOption as AppPlatformBinaryOption;
				if (binary == null || !binary.endDateTimestamp.HasValue)
				{
					return true;
				}
				DateTime end = GameCommon.UnixTimeStampToDateTime(binary.endDateTimestamp.Value);
				return Game.Model.Time.UtcNow + TimeSpan.FromMinutes(binary.noPositionTime.GetValueOrDefault()) < end;
			}
		}

		/// <summary>
		/// The payout percent of the option and what the stake returns: in the money, and the
		/// protected amount out of the money.
		/// </summary>
		private void RefreshPayout()
		{
			int? profit = null;
			int loss = 0;
			AppPlatformBinaryOption binary = mOption as AppPlatformBinaryOption;
			AppPlatfrom60SecRule rule = mOption as AppPlatfrom60SecRule;
			if (binary != null)
			{
				profit = binary.profit;
				loss = binary.loss.GetValueOrDefault();
			}
			else if (rule != null)
			{
				profit = rule.profit;
			}
			if (!profit.HasValue)
			{
				mPayout.Payout.Text = "N/A";
				mPayout.Percent.Text = "N/A";
				return;
			}
			mPayout.Payout.Text = profit.Value.ToString(CultureInfo.InvariantCulture) + "%";
			if (mPrice <= 0M)
			{
				mPayout.Percent.Text = "N/A";
				return;
			}
			decimal payout = mPrice + mPrice * profit.Value / 100M;
			decimal protectedAmount = mPrice * loss / 100M;
			mPayout.Percent.Text = Game.Model.FormatCurrency(payout) + " / " + Game.Model.FormatCurrency(protectedAmount);
		}

		/// <summary>
		/// Once the option stops taking positions the payout gives way to the next-option prompt and
		/// the presses are ignored.
		/// </summary>
		private void RefreshSaleState()
		{
			bool ended = mOption != null && !IsOptionOpen;
			if (ended == mSaleEnded && mNextOption.Visible == ended)
			{
				return;
			}
			mSaleEnded = ended;
			mPayout.Visible = !ended;
			mNextOption.Visible = ended;
		}

		private void RefreshTradersChoice()
		{
			float? call = mAsset == null ? null : Game.Model.AppPutCallModel.GetCallPercent(mAsset);
			mTradersChoice.Visible = call.HasValue;
			if (call.HasValue)
			{
				mTradersChoice.SetCallPercent(call.Value);
			}
		}

		protected override void Update()
		{
			base.Update();
			RefreshSaleState();
		}

		private void CallClick()
		{
			if (mOption == null || mSaleEnded)
			{
				return;
			}
			if (OnCallPress != null)
			{
				OnCallPress(this, EventArgs.Empty);
			}
		}

		private void PutClick()
		{
			if (mOption == null || mSaleEnded)
			{
				return;
			}
			if (OnPutPress != null)
			{
				OnPutPress(this, EventArgs.Empty);
			}
		}
	}
}
