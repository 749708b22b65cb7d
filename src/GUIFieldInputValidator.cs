/*
 * Checks one text field each time its text changes and reflects the result on both the field and a
 * separate error label. Validate returns null when the text is valid, or the resource text of the
 * first failing rule. That rule is chosen by input type and, for login fields, by the
 * loginByCustomerId config flag. InputChanged raises ErrorRaised or ErrorCleard and sets HasError
 * and the label text. IsValid only reads the label, so it reflects the most recent InputChanged or
 * Apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AssemblyCSharp
{
	/// <summary>
	/// Validates a single GUIField against its input type, which picks the rule applied.
	/// </summary>
	public class GUIFieldInputValidator : IInputValidator
	{
		protected PrivotiaApplicationBase mApp;
		protected GUIField mCom;
		protected GUILabel mError;
		protected int mInputType;
		public event EventHandler ErrorRaised;
		public event EventHandler ErrorCleard;
		
		protected IEnumerable<INameString> mValids;
		protected string mTextToValid;
	
		public GUIFieldInputValidator (PrivotiaApplicationBase app, GUIField com, GUILabel error, int inputType)
		{
			mApp = app;
			mCom = com;
			mError = error;
			mInputType = inputType;
			com.TextChanged += InputChanged;
		}
		
		public void SetDrawableNames(string normal, string error)
		{
			mCom.BackgroundDrawableName = normal;
			mCom.ErrorBackgroundDrawableName = error;
		}
		
		public void SetValids(object valids)
		{
			// The argument is cast directly, so anything that is not an IEnumerable<INameString>
			// throws here.
			mValids = (IEnumerable<INameString>)valids;
		}
		
		
		public void Apply()
		{
			// Runs validation on the current text without a change event, for example before a
			// submit.
			InputChanged(this, EventArgs.Empty);
		}
		
		public virtual void InputChanged(object sender, EventArgs e)
		{
			mTextToValid = mCom.Text;
			string error = Validate();
			// A null result from Validate means valid.
			if(error == null)
			{
				if(ErrorCleard != null)
					ErrorCleard(this, EventArgs.Empty);
				mCom.HasError = false;
				mError.Text = string.Empty;
			}
			else
			{
				if(ErrorRaised != null)
					ErrorRaised(this, new ErrorEventArgs(error));
				mCom.HasError = true;
				mError.SetResourceText(error);
			}
		}
		
		public bool IsValid()
		{
			// An empty label counts as valid, so this stays true until InputChanged or Apply has
			// run once.
			return mError.Text.Length == 0;
		}
		
		public string Validate()
		{
			string input = mTextToValid;
			// Empty text fails for every input type before any other rule is checked.
			if(input == null || input.Length == 0)
			{
				return mApp.NativeTerms.mobileApps.missingFields;
			}
			// Text that exactly matches a name in the valids list is accepted, whatever the input
			// type.
			if(mValids != null && mValids.Count() > 0)
			{
				foreach(INameString name in mValids)
				{
					if(name.GetName() ==  input)
						return null;
				}
			}
			// When login is by customer id, the login text must parse as an unsigned 64-bit
			// number; "12345" passes and "-1" or "abc" fails.
			if((mInputType == AppInputTypes.LoginInput) && mApp.Config.loginByCustomerId)
			{
				ulong value;
				bool valid = ulong.TryParse(input, out value);
				if(valid)
					return null;
				else
					return mApp.NativeTerms.downloadApp.invalidCustomerId;
			}
			
			if((mInputType == AppInputTypes.Email || (mInputType == AppInputTypes.LoginInput && !mApp.Config.loginByCustomerId)))
			{
				if(input.Contains("@") && input.Contains(".") && input.Length >= 3 && !input.EndsWith(".")  && !input.StartsWith("@") && input.IndexOf("@") < input.LastIndexOf("."))
					return null;
				else
					return mApp.NativeTerms.mobileApps.invalidEmail;
			}
			else
			if(mInputType == AppInputTypes.FirstName || mInputType == AppInputTypes.LastName ||  mInputType == AppInputTypes.PasswordInput || mInputType == AppInputTypes.MemberZone)
			{
				return null;
			}
			else
			if(mInputType == AppInputTypes.NewPasswordInput)
			{
				// New passwords need at least 6 characters.
				if(input.Length >= 6)
					return null;
				else
					return mApp.NativeTerms.mobileApps.invalidPassword;
			}
			else
			if(mInputType == AppInputTypes.RepeatPasswordInput)
			{
				return mApp.NativeTerms.mobileApps.repeatNewPassword;
			}
			else
			if(mInputType == AppInputTypes.FigureInput)
			{
				ulong v;
				bool valid = ulong.TryParse(input, out v);
				if(valid)
					return null;
				else
					return mApp.NativeTerms.mobileApps.pleaseEnterCaptchaCode;
			}else
			if(mInputType == AppInputTypes.DepositNumInput)
			{
				ulong v;
				bool valid = ulong.TryParse(input, out v);
				if(valid)
					return null;
				else
					return mApp.NativeTerms.downloadApp.DepositFundsWrongFigure;
			}
			else
			if(mInputType == AppInputTypes.CVV)
			{
				ulong v;
				bool valid = ulong.TryParse(input, out v);
				if(valid)
					return null;
				else
					return mApp.NativeTerms.mobileApps.missingCVV;
			}
			// Input types without a rule here are accepted.
			return null;
		}
	}
}
