/*
 * Relays the connection's language events through its own events and lists the connection's
 * supported languages. Each language is paired with a skin drawable path built as
 * "language_flags/" + code + ".png". For example, "en" gives "language_flags/en.png".
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{	
	public class AppLanguageModel : AppInnerModelBase	
	{
		#region Constructor
		public AppLanguageModel(AppMainModel mainModel) : base(mainModel)
		{
		}
		#endregion
		
		#region Events
		
		public event Action<AppLanguageInfo> LanguageSelected;
		
		public event Action LanguageChanging;
		
		#endregion

		#region Inner API
		
		public override void InnerInitialize()
		{
			MainModel.Connection.OnLanguageChanged += OnLanguageChanged;
			MainModel.Connection.OnLanguageChanging += (sender, e) => {
				if (LanguageChanging != null)
					LanguageChanging();
			};
		}		
		
		#endregion Inner API
		
		#region Events Handling
		
		/// <summary>
		/// Reads the connection's current language when the event fires, not from the event
		/// arguments, so subscribers get whatever language is set at that moment.
		/// </summary>
		public void OnLanguageChanged(object sender, EventArgs e)
		{
			string key = MainModel.Connection.CurrentLanguage;			
			
			if (LanguageSelected != null)
				LanguageSelected(new AppLanguageInfo(key, MainModel.GetSkinDrawable("language_flags/" + key + ".png")));			
		}
		
		#endregion Events Handling
		
		#region Public Properties
		
		/// <summary>
		/// Lazily enumerated, so the connection's list is read on each pass; null entries are
		/// skipped rather than producing a flag path.
		/// </summary>
		public IEnumerable<AppLanguageInfo> AvailableLanguages()
		{
			foreach (string language in MainModel.Connection.SupportedLanguages)
			{
				if (language == null)
					continue;
				
				string drawableName = MainModel.GetSkinDrawable("language_flags/" + language + ".png");
				
				yield return new AppLanguageInfo(language, drawableName);
			}
		}
		
		/// <summary>
		/// Only sets the value on the connection; listeners here are notified only through the
		/// connection events hooked in InnerInitialize.
		/// </summary>
		public void SetLanguage(string language)
		{
			MainModel.Connection.CurrentLanguage = language;
		}
		
		public string CurrentLanguage
		{
			get
			{
				return MainModel.Connection.CurrentLanguage;
			}
		}
		
		#endregion
	}
}
