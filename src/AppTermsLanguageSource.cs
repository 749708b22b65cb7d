/*
 * Builds a case-insensitive lookup of display terms from the platform terms. The string properties
 * of the mobile terms are read first, then string entries from the raw "mobileApps" JSON overwrite
 * them, and the download terms follow in the same two passes. Lookups lowercase the key, and a
 * missing term returns the key itself.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using LitJson;


namespace AssemblyCSharp
{
	public class AppTermsLanguageSource: IGameLanguageResource{
		/// <summary>
		/// All keys are stored in lowercase; later passes overwrite earlier values.
		/// </summary>
		private Dictionary<string,string> mTerms = new Dictionary<string,string>();


		public AppTermsLanguageSource(AppPlatformTerms terms){
			// A null terms object or null mobileApps leaves the table empty.
			if (terms == null) return;
			if (terms.mobileApps == null)
				return;
			JsonData orig = terms.AllTerms;

			foreach (PropertyInfo property in terms.mobileApps.GetType ().GetProperties()) {
				if(property.PropertyType != typeof(string))
					continue;
				// Null property values are stored here as well.
				mTerms.Add(property.Name.ToLower(),(string) property.GetValue(terms.mobileApps,null));

			}

			// Picks up string entries from the raw JSON that no typed property covers; any failure
			// is logged and skips the rest of this pass, but the download terms are still read.
			try{
			// Get back the complicated terms
				JsonData mobileApp = orig[ "mobileApps" ];
				foreach(KeyValuePair<string,JsonData> entry in mobileApp.AsDictionary()){
					if(entry.Key == null ||entry.Value == null || ! entry.Value.IsString)
						continue;
					mTerms[entry.Key.ToLower()] = (string)entry.Value;
				}
			} catch{
				GameLogger.ErrorLog("terms exception mobile");
			}

			if (terms.downloadApp == null)
				return;

			foreach (PropertyInfo property in terms.downloadApp.GetType ().GetProperties()) {
				if (property.PropertyType != typeof(string))
					continue;
				string propertyValue = (string)property.GetValue(terms.downloadApp,null);
				// A null download value does not overwrite an existing term.
				if(propertyValue != null)
					mTerms[property.Name.ToLower()] = propertyValue;
			}

			try{
			// Get back the complicated terms
				JsonData downloadApp = orig[ "downloadApp" ];
				foreach(KeyValuePair<string,JsonData> entry in downloadApp.AsDictionary()){
					if(entry.Key == null ||entry.Value == null || ! entry.Value.IsString)
						continue;
					mTerms[entry.Key.ToLower()] = (string)entry.Value;
				}
			} catch{
				GameLogger.ErrorLog("terms exception download");
			}
		}

		/// <summary>
		/// The key is stored as given and Add throws if it already exists; lookups lowercase their
		/// key, so only keys added in lowercase can be found.
		/// </summary>
		public void AddValue(string key,string value){
			mTerms.Add (key, value);
		}
		public void OnStart(){
			
		}




		public string GetByKey(string key){
			if (key == null)
				return string.Empty;

			string value;
			if(mTerms.TryGetValue(key.ToLower(),out value))
				return value;

			return key;
		}

		public bool HasKey(string key){
			// False for a null key, a missing term, a null value or a value that is only
			// whitespace, so GetByKey can return a blank value for which HasKey is false.
			if (key == null)
				return false;

			string value;
			if(! mTerms.TryGetValue(key.ToLower(),out value))
				return false;
			if(value == null)
				return false;
			if(value.Trim().Length == 0)
				return false;
			return true;
		}
	}
}
