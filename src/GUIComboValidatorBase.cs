using System.Collections.Generic;
using System.Linq;

namespace AssemblyCSharp
{
	/// <summary>
	/// Checks one or more combo boxes, again on every selection: an error shows its term in the
	/// error label and the error background on every combo; valid, the label is emptied and the
	/// normal background put back.
	/// </summary>
	public abstract class GUIComboValidatorBase : IInputValidator
	{
		private GUICombobox[] mCombos;
		private GUILabel mError;
		private string mNormalDrawable;
		private string mErrorDrawable;

		protected GUIComboValidatorBase(PrivotiaApplicationBase app, GUILabel error, params GUICombobox[] combos)
		{
			App = app;
			mError = error;
			mCombos = combos;
			foreach (GUICombobox combo in combos)
			{
				combo.ItemSelected += (sender, e) => Apply();
			}
		}

		protected PrivotiaApplicationBase App { get; private set; }

		/// <summary>
		/// The names SetValids allows, or null when none were set.
		/// </summary>
		protected IEnumerable<INameString> Valids { get; private set; }

		/// <summary>
		/// The error term, or null when the selection is valid.
		/// </summary>
		protected abstract string Validate();

		public void Apply()
		{
			string error = Validate();
			if (error == null)
			{
				mError.Text = string.Empty;
			}
			else
			{
				mError.SetResourceText(error);
			}
			string drawable = error == null ? mNormalDrawable : mErrorDrawable;
			if (drawable != null)
			{
				foreach (GUICombobox combo in mCombos)
				{
					combo.InnerItem.mBackground.DrawableName = drawable;
				}
			}
		}

		public bool IsValid()
		{
			return Validate() == null;
		}

		public void SetDrawableNames(string normal, string error)
		{
			mNormalDrawable = normal;
			mErrorDrawable = error;
		}

		public void SetValids(object valids)
		{
			Valids = (IEnumerable<INameString>)valids;
		}

		protected bool IsAllowed(string text)
		{
			return Valids != null && Valids.Any(name => name.GetName() == text);
		}
	}
}
