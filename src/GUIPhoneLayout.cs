using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The new-account phone row: country prefix, area prefix and number side by side (digits
	/// only), with one error line under them. The validator marks each empty part.
	/// </summary>
	public class GUIPhoneLayout : GUILayoutPanel
	{
		private GUILabel mError;

		public GUIPhoneLayout(PrivotiaApplicationBase app, string name) : base(app, name, AppLayoutNames.Unity_Field_Dual_popup_Layout)
		{
			string fieldDrawable = app.Resources.SpriteSheetCommon.Unity_Image_OpenAccount_Field.Name;

			AddChild(CountryPrefix = new GUIField(app, AppLayoutNames.Unity_Field_Dual_popup, app.Resources.CreateAccountDialogTextFieldFont));
			AddChild(Prefix = new GUIField(app, AppLayoutNames.Unity_Field_Dual_popup2, app.Resources.CreateAccountDialogTextFieldFont));
			AddChild(Number = new GUIField(app, AppLayoutNames.Unity_Input_field, app.Resources.CreateAccountDialogTextFieldFont));
			AddChild(mError = new GUILabel(app, AppLayoutNames.Unity_Label_Error, string.Empty, app.Resources.CreateAccountDialogTextFieldErrorFont));
			mError.Alignment = TextAnchor.MiddleLeft;

			foreach (GUIField field in new GUIField[] { CountryPrefix, Prefix, Number })
			{
				field.Numeric = true;
				field.BackgroundDrawableName = fieldDrawable;
				field.SetCaretColor(Color.black);
			}
			// Tab moves from the country prefix to the area prefix and on to the number.
			CountryPrefix.TabIndex = 0;
			Prefix.TabIndex = 1;
			Number.TabIndex = 2;

			InputValidator = new GUIPhoneInputValidator(app, CountryPrefix, Prefix, Number, mError, AppInputTypes.Phone);
		}

		public GUIField CountryPrefix
		{
			get; private set;
		}

		public GUIField Prefix
		{
			get; private set;
		}

		public GUIField Number
		{
			get; private set;
		}

		public IInputValidator InputValidator
		{
			get; private set;
		}

		/// <summary>
		/// Empties the three parts and the error.
		/// </summary>
		public void Clear()
		{
			CountryPrefix.Text = string.Empty;
			Prefix.Text = string.Empty;
			Number.Text = string.Empty;
			ClearError();
		}

		/// <summary>
		/// Removes the error text and the error look of the three parts.
		/// </summary>
		public void ClearError()
		{
			mError.Text = string.Empty;
			string normal = Game.Resources.SpriteSheetCommon.Unity_Image_OpenAccount_Field.Name;
			CountryPrefix.BackgroundDrawableName = normal;
			Prefix.BackgroundDrawableName = normal;
			Number.BackgroundDrawableName = normal;
		}

		/// <summary>
		/// Shows a server error for the phone (a term key or text) and marks the number.
		/// </summary>
		public void SetError(string term)
		{
			mError.SetResourceText(term);
			Number.BackgroundDrawableName = Game.Resources.SpriteSheetCommon.Unity_Image_OpenAccount_Field_error.Name;
		}

		public void SetFontInfo(GameFontInfo font, GameFontInfo errorFont)
		{
			CountryPrefix.SetFontInfo(font);
			Prefix.SetFontInfo(font);
			Number.SetFontInfo(font);
			mError.SetFontInfo(errorFont);
		}
	}
}
