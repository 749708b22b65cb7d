/*
 * Builds the application's designer data in one object: font infos, sprite names and popup
 * animation infos. Sprites and popups get their values from field initializers. The font fields
 * have no initializers, and the constructor fills each one by reflection, deriving a size and
 * colour from the field's own name through CreateFont. A font's default therefore follows its
 * name, and renaming a font field can change its size or colour. The two font properties are
 * outside the reflection pass, so the constructor sets them by name.
 */
using System.Reflection;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The designer data of the application: fonts, sprite names and popup infos, with the defaults a
	/// scene would set (GameFontInfoUtility can overlay the fonts from JSON).
	/// </summary>
	public class AppResources
	{
		/// <summary>
		/// Declared without values; the constructor's reflection pass gives each public
		/// GameFontInfo field its default, so a new font only has to be added to these lists.
		/// </summary>
		public GameFontInfo AddNewCardComboFont, AddNewCardFont, AddNewCardSmallButtonFont, AppNotificationLayoutFont;
		public GameFontInfo AssetRowCaptionFont, AssetRowFadeFont, AssetRowFont, AssetTypeSelectedFont, BalanceContainerBalanceFont;
		public GameFontInfo BalanceContainerFont, BankingHistoryCaption, BankingHistoryComboCaptionFont, BankingHistoryComboSelectedFont;
		public GameFontInfo BankingHistorySelectionComboFont, BottomContainerButtonFont, BottomPositionContainerFont;
		public GameFontInfo CallPutAssetFont, CaptchaContainerErrorFont, CaptchaContainerFont, CardExpirationComboFont;
		public GameFontInfo CardExpirationInputErrorFont, ChangePasswordDialogCaptionFont, ChangePasswordDialogSubCaptionFont;
		public GameFontInfo ChangePasswordDialogTextFieldErrorFont, ChangePasswordDialogTextFieldFont, ChangePasswordFont;
		public GameFontInfo CheckFieldFont, CheckWidgetErrorFont, ComboCaptionFont, ConfirmationDialogCountDownFont;
		public GameFontInfo ConfirmationDialogFont, ConfirmationDialogMassageFont, ContainerUserFont, ContainerUserNameFont;
		public GameFontInfo CreateAccountDialogAcceptTermsFont, CreateAccountDialogCaptionFont, CreateAccountDialogSubCaptionFont;
		public GameFontInfo CreateAccountDialogTextFieldErrorFont, CreateAccountDialogTextFieldFont, CreditCardInputErrorFont;
		/// <summary>
		/// CreditCardInputFont and CreditCradInputFont are two separate fields, each filled by its
		/// own name; neither contains a listed word, so both get 13 and black.
		/// </summary>
		public GameFontInfo CreditCardInputFont, CreditCradInputFont, CurrencyInputBaseFont, DefaultFont, DefaultGridFont;
		public GameFontInfo DefaultLoginErrorFont, DepositFundsItemButtonDepositFont, DepositFundsItemCaptionFont;
		public GameFontInfo DepositFundsItemErrorFont, DepositFundsItemInputFont, DepositFundsItemLabelFont, DepositeCaptionFont;
		public GameFontInfo DialogCaptionLayputFont, DialogDescriptionLayoutCaptionFont, DialogDescriptionLayoutFont;
		public GameFontInfo DialogDescriptionLayoutMassageFont, DoubleUpDialogFont, ExpirationInputCaptionFont;
		public GameFontInfo ExpiryMultiSelectFont, FindCardErrorFont, FindCardFieldFont, FindCardFont, ForexAddBalanceCaptionFont;
		public GameFontInfo ForexAddBalanceTabFont, ForgotPasswordDialogButtonFont, ForgotPasswordDialogCaptionFont;
		public GameFontInfo ForgotPasswordDialogRememberPasswordButtonFont, ForgotPasswordDialogTextFieldErrorFont;
		public GameFontInfo ForgotPasswordDialogTextFieldFont, FormCaptionFont, GraphPipFont, GraphUnpricedPipFont;
		public GameFontInfo GridComboLayoutCaptionFont, GridComboLayoutFont, GridItemCaptionFont, LoginDialogButtonFont;
		public GameFontInfo LoginDialogCaptionFont, LoginDialogForgotPasswordButtonFont, LoginDialogTextFieldErrorFont;
		public GameFontInfo LoginDialogTextFieldFont, MainCaptionFont, MainPositionsContainerFont, MyAccountSelectionButtonFont;
		public GameFontInfo NewsContainerCaptionFont, NextOptionContainerFont, NextOptionContainerNextOptionFont;
		public GameFontInfo NotificationFont, PasswordDialogFont, PasswordInputLineFont, PayoutContainerBinaryFont;
		public GameFontInfo PayoutContainerBinaryPayoutFont, PayoutPotentialPayoutFont, PersonalDetailsButtonFont;
		public GameFontInfo PersonalDetailsChangePasswordLinkFont, PersonalDetailsComboBoxFont, PersonalDetailsEditLinkFont;
		public GameFontInfo PersonalDetailsLabelFont, PersonalDetailsSecondaryFont, PersonalDetailsTextFieldFont;
		public GameFontInfo PlatformBinaryTopViewFont, PlatformCaptionFont, PlatformLongTermTopViewFont, PlatformMultiselectFont;
		public GameFontInfo PositionButtonFont, PositionInfoOptionsFont, PositionListCaptionFont, ProfitsContainerFont;
		public GameFontInfo ProfitsContainerTotalCurrencyFont, ProfitsContainerTotalFont, RollOverDialogComboCaptionFont;
		public GameFontInfo RollOverDialogComboFont, RollOverDialogFont, SellDialogFont, SimpleDialogBaseFont;
		public GameFontInfo SixtySecondsTopViewFont, SyndicationSourceFont, TabItemFont, TimeContainerDateFont;
		public GameFontInfo TimeContainerTimeFont, TimeRemainingCaption, TimeRemainingCountDown, TradersChoiceCaptionFont;
		public GameFontInfo TradersChoiceFont, WithdrawalContainerFont, WithdrawalRequestButtonFont, WithdrawalRequestInputFont;
		public GameFontInfo WithdrawalRequestLabelFont;

		public AppSpriteSheetCommon SpriteSheetCommon = new AppSpriteSheetCommon();
		/// <summary>
		/// Set by initializers, which run before the constructor body; the reflection pass leaves
		/// them as they are because it only touches GameFontInfo fields.
		/// </summary>
		public GameSpriteInfo CountMaterial = new GameSpriteInfo { Name = "Unity_CountMaterial" };
		public GameSpriteInfo DeskBackground = new GameSpriteInfo { Name = "Unity_DeskBackground" };
		public GameSpriteInfo LabelAccountLogo = new GameSpriteInfo { Name = "Unity_LabelAccountLogo" };
		public GameSpriteInfo LabelBackground = new GameSpriteInfo { Name = "Unity_LabelBackground" };
		public GameSpriteInfo LabelSideLogo = new GameSpriteInfo { Name = "Unity_LabelSideLogo" };

		/// <summary>
		/// DefultPopup grows in with a bounce over 0.3 and fades out linearly over 0.2, while the
		/// other popups fade both ways with their own times.
		/// </summary>
		public GUIPopupInfo DefultPopup = new GUIPopupInfo(0,
			new GUIAnimationInfo(GUIAnimationType.GrowIn, GUIInterpolator.BounceOut, 0.3f),
			new GUIAnimationInfo(GUIAnimationType.FadeOut, GUIInterpolator.Linear, 0.2f));
		public GUIPopupInfo LoadingAnimation = new GUIPopupInfo(0,
			new GUIAnimationInfo(GUIAnimationType.FadeIn, GUIInterpolator.Linear, 0.2f),
			new GUIAnimationInfo(GUIAnimationType.FadeOut, GUIInterpolator.Linear, 0.3f));
		public GUIPopupInfo PopupShade = new GUIPopupInfo(0,
			new GUIAnimationInfo(GUIAnimationType.FadeIn, GUIInterpolator.Linear, 0.25f),
			new GUIAnimationInfo(GUIAnimationType.FadeOut, GUIInterpolator.Linear, 0.25f));
		public GUIPopupInfo GraphApear = new GUIPopupInfo(0,
			new GUIAnimationInfo(GUIAnimationType.FadeIn, GUIInterpolator.Linear, 0.3f),
			new GUIAnimationInfo(GUIAnimationType.FadeOut, GUIInterpolator.Linear, 0.3f));

		/// <summary>
		/// Every font field gets the default font: captions big, totals and counters larger, errors
		/// and pips small; errors red, the "White" variants white, the others black.
		/// </summary>
		public AppResources()
		{
			// GetFields() with no flags returns only public fields, including those of any
			// subclass because GetType() is used; the font properties below are not fields, so
			// this loop skips them.
			foreach (FieldInfo field in GetType().GetFields())
			{
				// This is an exact type test, so a field whose type derives from GameFontInfo
				// would be left unset.
				if (field.FieldType == typeof(GameFontInfo))
				{
					// The field's own name selects the defaults; for example,
					// DefaultLoginErrorFont gets size 11 and red.
					field.SetValue(this, CreateFont(field.Name));
				}
			}
			// Set by hand because the reflection over fields misses properties; without these two
			// lines both would stay null.
			BankingHistorySelectionComboFontWhite = CreateFont("BankingHistorySelectionComboFontWhite");
			CreateAccountComboFontWhite = CreateFont("CreateAccountComboFontWhite");
		}

		public GameFontInfo BankingHistorySelectionComboFontWhite { get; set; }
		public GameFontInfo CreateAccountComboFontWhite { get; set; }

		/// <summary>
		/// Size is chosen by the first matching word group and colour is chosen separately, so a
		/// single name can get both a large size and the error colour.
		/// </summary>
		private static GameFontInfo CreateFont(string name)
		{
			// 13 is the size for names that contain none of the listed words, such as
			// CreditCardInputFont.
			int size = 13;
			// Caption is tested first: ForexAddBalanceCaptionFont also contains Balance, but it
			// gets 18, not 16.
			if (name.Contains("Caption"))
			{
				size = 18;
			}
			else if (name.Contains("Total") || name.Contains("Balance") || name.Contains("CountDown") || name.Contains("Payout"))
			{
				size = 16;
			}
			else if (name.Contains("Small") || name.Contains("Error") || name.Contains("Pip"))
			{
				// Only reached when no earlier word matched; CaptchaContainerErrorFont contains
				// Captcha, not Caption, so it lands here with 11.
				size = 11;
			}
			// Error takes priority over White; CreateAccountComboFontWhite contains none of the
			// size words, so it gets 13 and white.
			Color color = name.Contains("Error") ? Color.red : name.Contains("White") ? Color.white : Color.black;
			// Every default uses the Arial font name, and only size and colour vary.
			return new GameFontInfo("Arial", size, color);
		}
	}
}
