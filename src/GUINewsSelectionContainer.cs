/*
 * Builds the header strip of the news panel: a white dropdown whose selected text uses the
 * syndication font, plus a left-aligned caption label showing a localized term.
 */
using UnityEngine;
namespace AssemblyCSharp
{
	public class GUINewsSelectionContainer : GUILayoutPanel
	{
		private GUILabel mCaption;

		public GUINewsSelectionContainer (PrivotiaApplicationBase app) : base(app, AppLayoutNames.Unity_Container_News_Selection)
		{
			this.AddChild (this.NewsSelection = GUICombobox.CreateDefaultWhite (app, AppLayoutNames.Unity_Dropdown));
			this.NewsSelection.InnerItem.Selected.SetFontInfo (app.Resources.SyndicationSourceFont);
			this.AddChild (this.mCaption = new GUILabel (app, AppLayoutNames.Unity_News_Caption_Label, string.Empty, app.Resources.NewsContainerCaptionFont));
			this.mCaption.Alignment = TextAnchor.MiddleLeft;
			this.mCaption.SetResourceText (app.NativeTerms.downloadApp.NewsOnnTextFeed);
		}

		/// <summary>
		/// Settable only in the constructor; owners such as the reader subscribe to its
		/// ItemSelected event and fill its items.
		/// </summary>
		public GUICombobox NewsSelection {
			get;
			private set;
		}

	}
}
