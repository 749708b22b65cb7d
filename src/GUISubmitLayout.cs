namespace AssemblyCSharp
{
	/// <summary>
	/// The new-account submit row: the Submit button, replaced by a spinner while the request runs.
	/// </summary>
	public class GUISubmitLayout : GUILayoutPanel
	{
		private GUILoadingAnimation mLoading;

		public GUISubmitLayout(PrivotiaApplicationBase app, string name) : base(app, name, AppLayoutNames.Unity_Payment_Button)
		{
			AddChild(Submit = new GUIButton(app, AppLayoutNames.Unity_Button_Submit, app.Resources.SpriteSheetCommon.Unity_Btm_BTN_Deposit.Name));
			Submit.SetTextResources(app.Resources.CreateAccountDialogTextFieldFont, UnityEngine.TextAnchor.MiddleCenter, app.NativeTerms.mobileApps.openAccount);
			AddChild(mLoading = new GUILoadingAnimation(app, AppLayoutNames.Unity_Button_Submit, app.Resources.SpriteSheetCommon.Unity_Loading_Round_small.Name));
			mLoading.Visible = false;
		}

		public GUIButton Submit
		{
			get; private set;
		}

		/// <summary>
		/// While loading the button is hidden (so it cannot be pressed twice) and the spinner shows.
		/// </summary>
		public void ToogleLoading(bool loading)
		{
			Submit.Visible = !loading;
			mLoading.Visible = loading;
		}
	}
}
