/*
 * Collects a credit card number and CVV in two numeric fields, and shows one error line under
 * them. Errors come in two ways: events from a validator attached through SetInputValidator, or a
 * server error dictionary passed to FillError. Both end in MakeError or MakeNormal, which swap the
 * panel between its normal and error layouts and add or remove the Error label. Update checks each
 * frame whether the mouse is over the help image and reports changes through ToogleCVVHelp.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp {
	public class GUICreditCardInput : GUILayoutPanel, IErrorClearable {
		/// <summary>
		/// Raised with true when the pointer moves onto the help image and false when it leaves,
		/// not on every frame.
		/// </summary>
		public event Action<bool> ToogleCVVHelp;
		/// <summary>
		/// The hover state from the previous frame, kept so that Update can detect transitions.
		/// </summary>
		bool mHelpHovered;
		public GUICreditCardInputValidator InputValidator;

		public GUILabel  CardNumber {get;private set;}

		public GUILabel CVV {get;private set;}

		public GUIImage Help {get;private set;}

		public GUIField CardNumberInput {get;private set;}

		public GUIField CVVInput {get;private set;}

		public GUILabel Error {get;private set;}

		public GUICreditCardInput(PrivotiaApplicationBase app, string name)
		:base(app, name, AppLayoutNames.Unity_Container_Input_Card) {
			DefaultMatcher = new GameProportionalStrechLayoutMatcher();
			AddChild(Help = new GUIImage(app, AppLayoutNames.Unity_Button_Help, app.Resources.SpriteSheetCommon.Unity_Button_Help.Name));

			AddChild(CardNumber = new GUILabel(app, AppLayoutNames.Unity_Layout_Input_Row, string.Empty, app.Resources.CreditCardInputFont));

			AddChild(CVV = new GUILabel(app, AppLayoutNames.Unity_Layout_Input_Row_2, string.Empty, app.Resources.CreditCardInputFont));

			CardNumber.Alignment=CVV.Alignment=TextAnchor.MiddleLeft;
			CardNumber.SetResourceText(app.NativeTerms.mobileApps.creditCardNumber);
			CVV.SetResourceText(app.NativeTerms.mobileApps.cvv);

			AddChild(CardNumberInput = new GUIField(app, AppLayoutNames.Unity_Input_field, app.Resources.CreditCradInputFont));
			AddChild(CVVInput = new GUIField(app, AppLayoutNames.Unity_Input_field_2, app.Resources.CreditCradInputFont));

			// Error is created here but is only added as a child by MakeError, so it stays hidden
			// until an error occurs.
			Error = new GUILabel(app, AppLayoutNames.Unity_Field_Input_Row_Error, string.Empty, app.Resources.CreditCardInputErrorFont);
			Error.Alignment=TextAnchor.MiddleLeft;

			CardNumberInput.BackgroundDrawableName = app.Resources.SpriteSheetCommon.Unity_Field_Regular.Name;
			CVVInput.BackgroundDrawableName = app.Resources.SpriteSheetCommon.Unity_Field_Regular.Name;
			CVVInput.SetCaretColor(Color.black);
			CardNumberInput.SetCaretColor(Color.black);
			CardNumberInput.Numeric = true;
			CVVInput.Numeric = true;
			// Tab order moves from the card number to the CVV.
			CardNumberInput.TabIndex = 0;
			CVVInput.TabIndex = 1;
		}

		/// <summary>
		/// Call this once per validator: each call adds handlers to the given validator, and
		/// handlers added to an earlier validator are not removed.
		/// </summary>
		public void SetInputValidator(GUICreditCardInputValidator validator) {
			InputValidator = validator;
			InputValidator.ErrorRaised += ErrorRaised;
			InputValidator.ErrorCleard += ErrorCleared;
		}

		void ErrorRaised(object sender, EventArgs e) {
			// The cast assumes the validator raises ErrorRaised with ErrorEventArgs; any other
			// argument type throws InvalidCastException.
			MakeError(((ErrorEventArgs)e).Message);
		}

		void ErrorCleared(object sender, EventArgs e) {
			MakeNormal();
		}

		public void Clear() {
			ClearError();
			CardNumberInput.Text = string.Empty;
			CVVInput.Text = string.Empty;
		}

		/// <summary>
		/// Only empties the label text, so the panel stays in its error layout until MakeNormal
		/// runs.
		/// </summary>
		public void ClearError() {
			Error.Text = string.Empty;
		}

		/// <summary>
		/// Shows at most one message: the first entry under "cardNum", otherwise the first under
		/// "CVV2/PIN". Any other error keys are ignored and the panel returns to its normal layout.
		/// </summary>
		public void FillError (System.Collections.Generic.IDictionary<string, LitJson.JsonData> errors) {
			LitJson.JsonData cardErrors;
			if(errors.TryGetValue("cardNum", out cardErrors)) {
				MakeError((string)cardErrors[0]);
			} else if(errors.TryGetValue("CVV2/PIN", out cardErrors)) {
				MakeError((string)cardErrors[0]);
			} else {
				MakeNormal();
			}
		}

		void MakeError(string term) {
			// The layout changes before Error is added, so the label is placed by the error
			// layout, which has room for the extra row.
			ChangeLayout(AppLayoutNames.Unity_Container_Input_Card_error);
			AddChild(Error);
			Error.SetResourceText(term);
		}

		void MakeNormal() {
			RemoveChild(Error);
			ChangeLayout(AppLayoutNames.Unity_Container_Input_Card);
		}

		protected override void Update () {
			base.Update ();
			// The hit test uses the image's screen rectangle, so the result follows wherever the
			// layout has placed Help.
			var current = Help.ScreenPosition.Contains(GUIComponent.MousePosition);
			if(current != mHelpHovered) {
				mHelpHovered = current;
				if(ToogleCVVHelp != null)
					ToogleCVVHelp(current);
			}
		}
	}
}
