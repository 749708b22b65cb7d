using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The designer data of the application: fonts, sprite names and popup infos. The values below
	/// are the defaults a scene would set; GameFontInfoUtility can overlay the fonts from JSON.
	/// </summary>
	public class AppResources
	{
		public GameFontInfo AddNewCardComboFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo AddNewCardFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo AddNewCardSmallButtonFont = new GameFontInfo("Arial", 11, Color.black);
		public GameFontInfo AppNotificationLayoutFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo AssetRowCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo AssetRowFadeFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo AssetRowFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo AssetTypeSelectedFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo BalanceContainerBalanceFont = new GameFontInfo("Arial", 16, Color.black);
		public GameFontInfo BalanceContainerFont = new GameFontInfo("Arial", 16, Color.black);
		public GameFontInfo BankingHistoryCaption = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo BankingHistoryComboCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo BankingHistoryComboSelectedFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo BankingHistorySelectionComboFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo BottomContainerButtonFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo BottomPositionContainerFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo CallPutAssetFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo CaptchaContainerErrorFont = new GameFontInfo("Arial", 11, Color.red);
		public GameFontInfo CaptchaContainerFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo CardExpirationComboFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo CardExpirationInputErrorFont = new GameFontInfo("Arial", 11, Color.red);
		public GameFontInfo ChangePasswordDialogCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo ChangePasswordDialogSubCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo ChangePasswordDialogTextFieldErrorFont = new GameFontInfo("Arial", 11, Color.red);
		public GameFontInfo ChangePasswordDialogTextFieldFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo ChangePasswordFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo CheckFieldFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo CheckWidgetErrorFont = new GameFontInfo("Arial", 11, Color.red);
		public GameFontInfo ComboCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo ConfirmationDialogCountDownFont = new GameFontInfo("Arial", 16, Color.black);
		public GameFontInfo ConfirmationDialogFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo ConfirmationDialogMassageFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo ContainerUserFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo ContainerUserNameFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo CreateAccountDialogAcceptTermsFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo CreateAccountDialogCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo CreateAccountDialogSubCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo CreateAccountDialogTextFieldErrorFont = new GameFontInfo("Arial", 11, Color.red);
		public GameFontInfo CreateAccountDialogTextFieldFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo CreditCardInputErrorFont = new GameFontInfo("Arial", 11, Color.red);
		public GameFontInfo CreditCardInputFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo CreditCradInputFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo CurrencyInputBaseFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo DefaultFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo DefaultGridFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo DefaultLoginErrorFont = new GameFontInfo("Arial", 11, Color.red);
		public GameFontInfo DepositFundsItemButtonDepositFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo DepositFundsItemCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo DepositFundsItemErrorFont = new GameFontInfo("Arial", 11, Color.red);
		public GameFontInfo DepositFundsItemInputFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo DepositFundsItemLabelFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo DepositeCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo DialogCaptionLayputFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo DialogDescriptionLayoutCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo DialogDescriptionLayoutFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo DialogDescriptionLayoutMassageFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo DoubleUpDialogFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo ExpirationInputCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo ExpiryMultiSelectFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo FindCardErrorFont = new GameFontInfo("Arial", 11, Color.red);
		public GameFontInfo FindCardFieldFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo FindCardFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo ForexAddBalanceCaptionFont = new GameFontInfo("Arial", 16, Color.black);
		public GameFontInfo ForexAddBalanceTabFont = new GameFontInfo("Arial", 16, Color.black);
		public GameFontInfo ForgotPasswordDialogButtonFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo ForgotPasswordDialogCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo ForgotPasswordDialogRememberPasswordButtonFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo ForgotPasswordDialogTextFieldErrorFont = new GameFontInfo("Arial", 11, Color.red);
		public GameFontInfo ForgotPasswordDialogTextFieldFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo FormCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo GraphPipFont = new GameFontInfo("Arial", 11, Color.black);
		public GameFontInfo GraphUnpricedPipFont = new GameFontInfo("Arial", 11, Color.black);
		public GameFontInfo GridComboLayoutCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo GridComboLayoutFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo GridItemCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo LoginDialogButtonFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo LoginDialogCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo LoginDialogForgotPasswordButtonFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo LoginDialogTextFieldErrorFont = new GameFontInfo("Arial", 11, Color.red);
		public GameFontInfo LoginDialogTextFieldFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo MainCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo MainPositionsContainerFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo MyAccountSelectionButtonFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo NewsContainerCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo NextOptionContainerFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo NextOptionContainerNextOptionFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo NotificationFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo PasswordDialogFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo PasswordInputLineFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo PayoutContainerBinaryFont = new GameFontInfo("Arial", 16, Color.black);
		public GameFontInfo PayoutContainerBinaryPayoutFont = new GameFontInfo("Arial", 16, Color.black);
		public GameFontInfo PayoutPotentialPayoutFont = new GameFontInfo("Arial", 16, Color.black);
		public GameFontInfo PersonalDetailsButtonFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo PersonalDetailsChangePasswordLinkFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo PersonalDetailsComboBoxFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo PersonalDetailsEditLinkFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo PersonalDetailsLabelFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo PersonalDetailsSecondaryFont = new GameFontInfo("Arial", 11, Color.black);
		public GameFontInfo PersonalDetailsTextFieldFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo PlatformBinaryTopViewFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo PlatformCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo PlatformLongTermTopViewFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo PlatformMultiselectFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo PositionButtonFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo PositionInfoOptionsFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo PositionListCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo ProfitsContainerFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo ProfitsContainerTotalCurrencyFont = new GameFontInfo("Arial", 16, Color.black);
		public GameFontInfo ProfitsContainerTotalFont = new GameFontInfo("Arial", 16, Color.black);
		public GameFontInfo RollOverDialogComboCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo RollOverDialogComboFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo RollOverDialogFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo SellDialogFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo SimpleDialogBaseFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo SixtySecondsTopViewFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo SyndicationSourceFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo TabItemFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo TimeContainerDateFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo TimeContainerTimeFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo TimeRemainingCaption = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo TimeRemainingCountDown = new GameFontInfo("Arial", 16, Color.black);
		public GameFontInfo TradersChoiceCaptionFont = new GameFontInfo("Arial", 18, Color.black);
		public GameFontInfo TradersChoiceFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo WithdrawalContainerFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo WithdrawalRequestButtonFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo WithdrawalRequestInputFont = new GameFontInfo("Arial", 13, Color.black);
		public GameFontInfo WithdrawalRequestLabelFont = new GameFontInfo("Arial", 13, Color.black);

		public AppSpriteSheetCommon SpriteSheetCommon = new AppSpriteSheetCommon();
		public GameSpriteInfo CountMaterial = new GameSpriteInfo { Name = "Unity_CountMaterial" };
		public GameSpriteInfo DeskBackground = new GameSpriteInfo { Name = "Unity_DeskBackground" };
		public GameSpriteInfo LabelAccountLogo = new GameSpriteInfo { Name = "Unity_LabelAccountLogo" };
		public GameSpriteInfo LabelBackground = new GameSpriteInfo { Name = "Unity_LabelBackground" };
		public GameSpriteInfo LabelSideLogo = new GameSpriteInfo { Name = "Unity_LabelSideLogo" };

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

		public AppResources()
		{
			BankingHistorySelectionComboFontWhite = new GameFontInfo("Arial", 13, Color.white);
			CreateAccountComboFontWhite = new GameFontInfo("Arial", 13, Color.white);
		}

		public GameFontInfo BankingHistorySelectionComboFontWhite { get; set; }
		public GameFontInfo CreateAccountComboFontWhite { get; set; }
	}
}
