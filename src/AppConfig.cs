using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using LitJson;

namespace AssemblyCSharp
{
	/// <summary>
	/// The label's configuration. It starts with the defaults below and takes the server's values
	/// (the init reply's "config" object) each time the connection initializes. A value's JSON key
	/// is the member's name; the per-game and per-field members are keyed by their method's name:
	/// IsDisabled, PreConfirmation, IsCancelDisabled, HasDepositType and PersonalDetailsReadOnly
	/// take an array of the names that answer true; GetOptionFormat and GetSelectedOptionFormat an
	/// object of game name to format; GetTermsUrl a format whose {0} is the language;
	/// GetCurrentSkin an object of language to skin, or one skin for every language.
	/// </summary>
	public class AppConfig : IAppConfig
	{
		private const string DefaultOptionFormat = "HH:mm";
		private const string DefaultSkin = "default";

		private HashSet<string> mDisabled = new HashSet<string>();
		private HashSet<string> mPreConfirmation = new HashSet<string>();
		private HashSet<string> mCancelDisabled = new HashSet<string>();
		private HashSet<string> mDepositTypes = new HashSet<string>();
		private HashSet<string> mReadOnlyDetails = new HashSet<string>();
		private Dictionary<string, string> mOptionFormats = new Dictionary<string, string>();
		private Dictionary<string, string> mSelectedOptionFormats = new Dictionary<string, string>();
		private Dictionary<string, string> mSkins = new Dictionary<string, string>();
		private string mAllLanguagesSkin = DefaultSkin;
		private string mTermsUrl;

		public AppConfig()
		{
			ForcedLoginScreen = false;
			HasAssetIndex = false;
			ShowBankingHistory = true;
			ShowCandle = false;
			AllowNonRegulator = true;
			AccountNumberGui = true;
			HideDepositOption = false;
			HideWithdrawalOption = false;
			UnsecureDepositeRedirectIncludeCustomerId = false;
			ShowNewAccountPersonalId = false;
			ShowNewAccountBirthday = true;
			ShowNewAccountGender = true;
			ShowAcceptTerms = true;
			loginByCustomerId = false;
			AvoidPreClickPost = false;
			// No minimum and no prompted version until the server says so.
			NewVersionUrl = null;
			MinVersion = null;
			DialogVersion = null;
			// "-" switches a redirect off.
			ForgotPasswordRedirectUrl = "-";
			UnsecureDepositeRedirect = "-";
			ForceWebOpenAccountUrl = null;
			redirectCompleteRegulationURL = null;
			PasswordAuthUrl = null;
			PercentFormat = "{0}%";
			ForceCurrency = null;
			ConfirmationDialogTimeFormat = "dd/MM/yyyy HH:mm:ss";
			WithdrawlPaymentMethod = "creditCard";
			// Negative: the user picks the country.
			ForcedCountryCode = -1;
			ConfirmationCountDownTime = 5;
			PositionNoCancelTime = 5;
			ForcedExtraFields = null;
			mDepositTypes.Add("creditCard");
		}

		public bool ForcedLoginScreen { get; private set; }

		public bool HasAssetIndex { get; private set; }

		public bool ShowBankingHistory { get; private set; }

		public bool ShowCandle { get; private set; }

		public bool AllowNonRegulator { get; private set; }

		public bool AccountNumberGui { get; private set; }

		public bool HideDepositOption { get; private set; }

		public bool HideWithdrawalOption { get; private set; }

		public bool UnsecureDepositeRedirectIncludeCustomerId { get; private set; }

		public bool ShowNewAccountPersonalId { get; private set; }

		public bool ShowNewAccountBirthday { get; private set; }

		public bool ShowNewAccountGender { get; private set; }

		public bool ShowAcceptTerms { get; private set; }

		public bool loginByCustomerId { get; private set; }

		public bool AvoidPreClickPost { get; private set; }

		public string NewVersionUrl { get; private set; }

		public string MinVersion { get; private set; }

		public string DialogVersion { get; private set; }

		public string ForgotPasswordRedirectUrl { get; private set; }

		public string UnsecureDepositeRedirect { get; private set; }

		public string ForceWebOpenAccountUrl { get; private set; }

		public string redirectCompleteRegulationURL { get; private set; }

		public string PasswordAuthUrl { get; private set; }

		public string PercentFormat { get; private set; }

		public string ForceCurrency { get; private set; }

		public string ConfirmationDialogTimeFormat { get; private set; }

		public string WithdrawlPaymentMethod { get; private set; }

		public int ForcedCountryCode { get; private set; }

		public int ConfirmationCountDownTime { get; private set; }

		public double PositionNoCancelTime { get; private set; }

		/// <summary>
		/// Extra sign-up fields the label always sends (a JSON object of field to value), or null.
		/// </summary>
		public object ForcedExtraFields { get; private set; }

		public bool IsDisabled(string menuItemId)
		{
			return menuItemId != null && mDisabled.Contains(menuItemId);
		}

		public bool PreConfirmation(string gameName)
		{
			return gameName != null && mPreConfirmation.Contains(gameName);
		}

		public bool IsCancelDisabled(string gameName)
		{
			return gameName != null && mCancelDisabled.Contains(gameName);
		}

		public string GetOptionFormat(string gameName)
		{
			string format;
			if (gameName != null && mOptionFormats.TryGetValue(gameName, out format))
			{
				return format;
			}
			return DefaultOptionFormat;
		}

		/// <summary>
		/// The format of the chosen option; a game without one uses its option format.
		/// </summary>
		public string GetSelectedOptionFormat(string gameName)
		{
			string format;
			if (gameName != null && mSelectedOptionFormats.TryGetValue(gameName, out format))
			{
				return format;
			}
			return GetOptionFormat(gameName);
		}

		public bool HasDepositType(string depositType)
		{
			return depositType != null && mDepositTypes.Contains(depositType);
		}

		public bool PersonalDetailsReadOnly(string fieldName)
		{
			return fieldName != null && mReadOnlyDetails.Contains(fieldName);
		}

		/// <summary>
		/// The terms-and-conditions page for the language, or null when the label has none.
		/// </summary>
		public string GetTermsUrl(string language)
		{
			if (string.IsNullOrEmpty(mTermsUrl))
			{
				return null;
			}
			return string.Format(mTermsUrl, language);
		}

		public string GetCurrentSkin(string language)
		{
			string skin;
			if (language != null && mSkins.TryGetValue(language, out skin))
			{
				return skin;
			}
			return mAllLanguagesSkin;
		}

		/// <summary>
		/// Puts the values present in config over the current ones; absent keys keep their value
		/// and unknown keys are ignored. A null config changes nothing.
		/// </summary>
		public void Apply(JsonData config)
		{
			if (config == null || !config.IsObject)
			{
				return;
			}
			foreach (string key in config.Keys)
			{
				JsonData value = config[key];
				switch (key)
				{
				case "IsDisabled":
					ReadSet(value, mDisabled);
					break;
				case "PreConfirmation":
					ReadSet(value, mPreConfirmation);
					break;
				case "IsCancelDisabled":
					ReadSet(value, mCancelDisabled);
					break;
				case "HasDepositType":
					ReadSet(value, mDepositTypes);
					break;
				case "PersonalDetailsReadOnly":
					ReadSet(value, mReadOnlyDetails);
					break;
				case "GetOptionFormat":
					ReadMap(value, mOptionFormats);
					break;
				case "GetSelectedOptionFormat":
					ReadMap(value, mSelectedOptionFormats);
					break;
				case "GetTermsUrl":
					mTermsUrl = ToText(value);
					break;
				case "GetCurrentSkin":
					if (value != null && value.IsObject)
					{
						ReadMap(value, mSkins);
					}
					else if (value != null)
					{
						mSkins.Clear();
						mAllLanguagesSkin = ToText(value);
					}
					break;
				case "ForcedExtraFields":
					ForcedExtraFields = value;
					break;
				default:
					SetProperty(key, value);
					break;
				}
			}
		}

		private void SetProperty(string name, JsonData value)
		{
			PropertyInfo property = GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
			if (property == null || !property.CanWrite)
			{
				return;
			}
			Type type = property.PropertyType;
			if (type == typeof(string))
			{
				property.SetValue(this, ToText(value), null);
			}
			else if (value == null)
			{
				return;
			}
			else if (type == typeof(bool))
			{
				property.SetValue(this, value.IsBoolean ? (bool)value : bool.Parse(ToText(value)), null);
			}
			else if (type == typeof(int))
			{
				property.SetValue(this, int.Parse(ToText(value), CultureInfo.InvariantCulture), null);
			}
			else if (type == typeof(double))
			{
				property.SetValue(this, double.Parse(ToText(value), CultureInfo.InvariantCulture), null);
			}
		}

		/// <summary>
		/// A scalar as invariant text; null for JSON null.
		/// </summary>
		private static string ToText(JsonData value)
		{
			if (value == null)
			{
				return null;
			}
			if (value.IsString)
			{
				return (string)value;
			}
			if (value.IsBoolean)
			{
				return ((bool)value) ? "true" : "false";
			}
			if (value.IsDouble)
			{
				return ((double)value).ToString(CultureInfo.InvariantCulture);
			}
			if (value.IsInt)
			{
				return ((int)value).ToString(CultureInfo.InvariantCulture);
			}
			if (value.IsLong)
			{
				return ((long)value).ToString(CultureInfo.InvariantCulture);
			}
			return value.ToJson();
		}

		private static void ReadSet(JsonData value, HashSet<string> target)
		{
			target.Clear();
			if (value == null || !value.IsArray)
			{
				return;
			}
			for (int i = 0; i < value.Count; i++)
			{
				string item = ToText(value[i]);
				if (item != null)
				{
					target.Add(item);
				}
			}
		}

		private static void ReadMap(JsonData value, Dictionary<string, string> target)
		{
			target.Clear();
			if (value == null || !value.IsObject)
			{
				return;
			}
			foreach (string key in value.Keys)
			{
				string item = ToText(value[key]);
				if (item != null)
				{
					target[key] = item;
				}
			}
		}
	}
}
