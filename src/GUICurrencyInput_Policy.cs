using System;
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The investment field: a caption and the amount, kept inside the game's money policy. Typing
	/// passes each number to the policy; leaving the field shows the amount the policy kept. A
	/// change of the policy's own value (a new rule, a new policy) is shown too. ValueChanged
	/// tells the platform the amount.
	/// </summary>
	public class GUICurrencyInput_Policy : GUIFractionLayoutPanel
	{
		private GUIImage mBackground;
		private GUIField mField;
		private IGameMoneyChangePolicy mPolicy;
		private decimal mValue;
		private decimal? mPolicyValue;

		public GUICurrencyInput_Policy(string layoutName, PrivotiaApplicationBase app)
			: this(layoutName, layoutName, app)
		{
		}

		/// <summary>
		/// The flat variant takes its placement from flatLayoutName.
		/// </summary>
		public GUICurrencyInput_Policy(string layoutName, string flatLayoutName, PrivotiaApplicationBase app)
			: base(app, layoutName, flatLayoutName)
		{
			AddChildAt(mBackground = new GUIImage(app, AppLayoutNames.Unity_Image_Icon, app.Resources.SpriteSheetCommon.Unity_Image_FieldBG.Name), 0f, 0.4f, 1f, 0.6f);
			AddChildAt(Caption = new GUILabel(app, AppLayoutNames.Unity_Label_Caption, string.Empty, app.Resources.CurrencyInputBaseFont), 0f, 0f, 1f, 0.4f);
			AddChildAt(mField = new GUIField(app, AppLayoutNames.Unity_Input_field, app.Resources.CurrencyInputBaseFont), 0.05f, 0.4f, 0.9f, 0.6f);
			mBackground.HorizontalStretch = true;
			mField.Numeric = true;
			mField.TextChanged += FieldTextChanged;
			mField.DoneEditing += FieldDoneEditing;
		}

		public event EventHandler ValueChanged;

		public GUILabel Caption { get; private set; }

		public TextAnchor Alignment
		{
			get { return mField.Alignment; }
			set { mField.Alignment = value; }
		}

		/// <summary>
		/// Setting a policy shows its amount at once.
		/// </summary>
		public IGameMoneyChangePolicy Policy
		{
			get { return mPolicy; }
			set
			{
				mPolicy = value;
				mPolicyValue = null;
				SyncFromPolicy();
			}
		}

		/// <summary>
		/// The amount as typed (the policy keeps it inside its limits when the field is left).
		/// </summary>
		public decimal Value
		{
			get { return mValue; }
			set
			{
				decimal kept = value;
				if (mPolicy != null)
				{
					kept = mPolicy.SetValue(value);
					mPolicyValue = kept;
				}
				ShowValue(kept);
			}
		}

		public void SetFontInfo(GameFontInfo font)
		{
			mField.SetFontInfo(font);
		}

		protected override void Update()
		{
			base.Update();
			SyncFromPolicy();
		}

		/// <summary>
		/// Shows the policy's amount when it differs from the one last exchanged with it.
		/// </summary>
		private void SyncFromPolicy()
		{
			if (mPolicy == null)
			{
				return;
			}
			decimal value = mPolicy.GetValue();
			if (mPolicyValue.HasValue && mPolicyValue.Value == value)
			{
				return;
			}
			mPolicyValue = value;
			ShowValue(value);
		}

		private void ShowValue(decimal value)
		{
			mField.Text = value.ToString("0.##", CultureInfo.InvariantCulture);
			SetValue(value);
		}

		private void SetValue(decimal value)
		{
			mValue = value;
			if (ValueChanged != null)
			{
				ValueChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// A typed number becomes the amount and goes to the policy; an unreadable text (or an
		/// empty field) leaves no amount (-1).
		/// </summary>
		private void FieldTextChanged(object sender, EventArgs e)
		{
			decimal typed;
			if (!decimal.TryParse(mField.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out typed))
			{
				SetValue(-1M);
				return;
			}
			if (mPolicy != null)
			{
				mPolicyValue = mPolicy.SetValue(typed);
			}
			SetValue(typed);
		}

		/// <summary>
		/// Leaving the field shows the amount the policy kept.
		/// </summary>
		private void FieldDoneEditing(object sender, EventArgs e)
		{
			if (mPolicy == null)
			{
				return;
			}
			decimal kept = mPolicy.GetValue();
			mPolicyValue = kept;
			ShowValue(kept);
		}
	}
}
