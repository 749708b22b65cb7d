/*
 * Update prompt opened modally with a param. The literal "Force" gives a single update button and
 * the forced-update text; any other value gives update plus cancel and the optional-update text.
 * OnClose is raised on every Close.
 */
using System;
using System.Text;
using UnityEngine;

namespace AssemblyCSharp
{
	public class GUIUpdateDialog:GUISimpleDialogBase, IEventModalView
	{
		public event Action OnClose;

		public GUIUpdateDialog(PrivotiaApplicationBase app):base(app,AppLayoutNames.Unity_Popup_Confirmation,string.Empty)
		{
		}

		public override void SetFill ()
		{
		}

		private string mParam;
		public override void OpenModal (string param)
		{
			// The base call pops the dialog before its text and buttons are filled.
			base.OpenModal (param);
			mParam = param;
            mButtons.ApproveButton.SetTextResources(Game.Resources.SimpleDialogBaseFont, TextAnchor.MiddleCenter,
            		Game.NativeTerms.mobileApps.update);
			mButtons.CancelButton.SetTextResources(Game.Resources.SimpleDialogBaseFont, TextAnchor.MiddleCenter,
            		Game.NativeTerms.mobileApps.cancel);
			if (param == "Force")
			{
				mLayout.FillNotification(null, Game.NativeTerms.downloadApp.ForceNewerVersion);
				mButtons.SetOneButtonLayout();
			}
			else
			{
				mLayout.FillNotification(null, Game.NativeTerms.downloadApp.PromptNewerVersion);
				mButtons.SetTwoButtonLayout();
				mButtons.CancelButton.Visible = true;
			}
		}

		protected override void ApproveClick ()
		{
			// The URL comes from the UpdateUrl player preference and falls back to the configured
			// new-version URL; in forced mode the app then quits instead of closing the dialog.
			Application.OpenURL(PlayerPrefs.GetString("UpdateUrl",Game.Config.NewVersionUrl));
            if (mParam == "Force")
            {
                Application.Quit();
                return;
            }
            Close();
		}

		protected override void CancelClick ()
		{
            Close();
		}

		public override void Close ()
		{
			base.Close();
			if (OnClose != null)
			{
				OnClose();
			}
		}

		public override string GUIType
		{
			get 
			{
				return "update";
			}
		}

	}
}
