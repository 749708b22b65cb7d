/*
 * Watches connection events to decide when to start the login flow, show a retry notice or open an
 * update dialog. mShowLogin gates the version check and login start on language change. It is true
 * at start and is re-armed by ReattemptConnection, so that check runs on the first language-change
 * event after either. A connection failure sets mFailed, and only then does ReattemptConnection
 * re-initialize the connection. CheckVersion opens a dialog and returns true when the app version
 * is missing or too old, and login starts only when it returns false.
 */
using System;

namespace AssemblyCSharp
{
	public class AppConncetionQualityModel : AppInnerModelBase
	{
		public AppConncetionQualityModel(AppMainModel model) : base(model)
		{
			
		}

		
		#region Login Methods
		
		public event Action ConnectionReattempt;
		/// <summary>
		/// Set by the ConnectionFailed handler and cleared by ReattemptConnection, so repeated
		/// reattempt calls after one failure re-initialize the connection once.
		/// </summary>
		private bool mFailed;
		public void ReattemptConnection()
		{			
			if (mFailed)
			{
				// Re-arming this lets the next language-change event run the version check and
				// login flow again.
				mShowLogin = true;
				mFailed = false;
				
				if (ConnectionReattempt != null)
					ConnectionReattempt();
				
				MainModel.Connection.Initialize();
			}
		}
		
		private bool mShowLogin = true;

		public bool CheckVersion()
		{
			string version = MainModel.App.Version;
			// A missing version or one below MinVersion forces an update; for example "1.2"
			// against a MinVersion of "1.5" gives "Force".
			if (version == null || CompareVersions(version, MainModel.Config.MinVersion) < 0)
			{
				MainModel.App.View.UpdateDialog.OpenModal("Force");
				return true;
			}			
			else if (CompareVersions(version, MainModel.Config.DialogVersion) <= 0)
			{
				// Versions at or below DialogVersion get an optional prompt; for example "2.3"
				// with MinVersion "2.0" and DialogVersion "2.3" gives "Prompt".
				MainModel.App.View.UpdateDialog.OpenModal("Prompt");
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Applies the same two thresholds as CheckVersion and returns the same answer, but opens
		/// no dialog.
		/// </summary>
		public bool CheckVersionWithoutOpenUpdateDialog()
		{
			string version = MainModel.App.Version;
			if (version == null || CompareVersions(version, MainModel.Config.MinVersion) < 0)
			{
				return true;
			}

			if (CompareVersions(version, MainModel.Config.DialogVersion) <= 0)
			{
				return true;
			}
			
			return false;			
		}

		/// <summary>
		/// Dotted versions are compared part by part as numbers, so "1.10" is above "1.9"; anything
		/// else, a null too, is compared as text.
		/// </summary>
		private static int CompareVersions(string version, string other)
		{
			Version parsed, parsedOther;
			if (Version.TryParse(version, out parsed) && Version.TryParse(other, out parsedOther))
				return parsed.CompareTo(parsedOther);
			return string.Compare(version, other);
		}
			
		#endregion Login Methods
		
		#region Inner API
		
		public override void InnerInitialize()
		{
			MainModel.App.Controller.Idle += ()=> {
				if (MainModel.Config.ForcedLoginScreen && !MainModel.Connection.IsLoggedIn)
				{					
					MainModel.UserModel.StartLoginFlow();
				}
			};
			
			MainModel.Connection.OnLoggedOut += (sender, e)=> {
				EventArg<string> arg = e as EventArg<string>;
				
				// A lost session only shows an error and skips the forced login screen.
				if (arg != null && arg.Data == "sessionLost")
				{					
					MainModel.ShowNotification("error", MainModel.NativeTermsDownload.SessionLostError);
					return;
				}
					
				if (MainModel.Config.ForcedLoginScreen)
				{
					MainModel.UserModel.StartLoginFlow();					
				}
			};
			
			MainModel.Connection.ConnectionFailed += (sender, e)=> {						
				mFailed = true;
				MainModel.App.View.ConnectionRetryNotification.OpenModal(null);
			};
			
			MainModel.Connection.OnLanguageChanged += (sender, e)=> {
				// Consumed once, so later language changes do not restart login until a reattempt
				// re-arms it.
				if (!mShowLogin)
					return;
				
				mShowLogin = false;
				
				if (!CheckVersion())
					MainModel.UserModel.StartLoginFlow();
			};
		}
			
		#endregion Inner API
	}
}
