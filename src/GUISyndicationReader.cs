/*
 * Shows news feeds as a dropdown of available syndications, a scrolling list of the chosen feed's
 * items, and a loading spinner while a request runs. Initialize must be called after construction
 * to hook the model's refresh and language events, which refill the dropdown and select its first
 * entry. Picking an entry stores a new request as the current one and hands it to the model. Only
 * the reply matching that stored request is rendered, so replies to superseded picks are dropped.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace AssemblyCSharp
{
	public class GUISyndicationReader : GUILayoutPanel,IMVCItem
	{
	
		private GUINewsSelectionContainer mNewsSelection;
		private GUIScrollList mNewsItems;
		/// <summary>
		/// The request whose reply may still be shown; null when none is pending or the pick had no
		/// URL.
		/// </summary>
		private AppSyndicationRequest mCurrentRequest;
		private GUILoadingAnimation mLoading;
		private GUIImage mCaption;

		public GUISyndicationReader (PrivotiaApplicationBase app,string name) : base(app,name,AppLayoutNames.Unity_Container_News)
		{
		
			this.AddChild (this.mNewsSelection = new GUINewsSelectionContainer (app));
			this.AddChild (this.mCaption = new GUIImage (app, AppLayoutNames.Unity_Container_News_Selection, app.Resources.SpriteSheetCommon.Unity_News_Caption.Name));
			this.mNewsSelection.OverrideMatcher = new GameCustomAnchorMatcher (new Vector2 (0, 0));
			this.mCaption.OverrideMatcher = new GameStretchMatcher ();
			this.AddChild (this.mLoading = new GUILoadingAnimation (app, AppLayoutNames.Unity_Loading_Round_small, app.Resources.SpriteSheetCommon.Unity_Loading_Round_small.Name));
			this.AddChild (this.mNewsItems = new GUIScrollList (app, AppLayoutNames.Unity_News_Scrollarea));
			this.mLoading.Visible = false;
			this.mNewsSelection.NewsSelection.ItemSelected += this.NewsItemSelected;
			this.mNewsSelection.NewsSelection.InnerItem.Selected.Alignment = TextAnchor.MiddleLeft;
			this.mNewsItems.OverrideMatcher = new GameStretchMatcher ();
			// The spinner shares the list's matcher object, so it is laid out over the same area
			// the list occupies.
			this.mLoading.OverrideMatcher = this.mNewsItems.OverrideMatcher;


		}



		public void Initialize ()
		{
		
			this.Game.Model.SyndicationReaderModel.RefreshSyndicationFeed += this.FillNewsItems;
			this.Game.Model.LangaugeModel.LanguageSelected += (language) => {
				this.FillNewsItems ();
			};
		}



		private void AppSyndicationRequestDone (AppSyndicationRequest data)
		{
		
			// Reference comparison: a reply for any request other than the latest pick, or one
			// arriving after the pick was cleared, is ignored.
			if (this.mCurrentRequest != data) {
			
				return;
			}
			this.mLoading.Visible = false;
			// On failure the list stays hidden, since the pick already hid it, and only the
			// spinner is removed.
			if (data.Errors != null || data.Result == null) {
			
				if (data.Errors != null) {
					GameLogger.ErrorLog (data.Errors);
				} else {
					GameLogger.ErrorLog ("null Result");
				}
				return;
			}
			this.mNewsItems.Visible = true;
			this.mNewsItems.SetItems (ListItemCreator.FromSyndicationDocument (this.Game, data.Result),true);
		}


		private void NewsItemSelected (object sender, GameItemSelectedEventArgs e)
		{
		
			// Hide old items at once so they never show beside a newly chosen feed, even when
			// nothing is requested below; a reply to an earlier request is then dropped.
			this.mNewsItems.Visible = false;
			this.mCurrentRequest = null;
			this.mLoading.Visible = false;
			if (e.Item == null) {
			
				return;
			}
			AppSyndicationDataObject tag = e.Item.Tag as AppSyndicationDataObject;
			if (tag == null || tag.Url == null) {
			
				return;
			}
			this.mCurrentRequest = new AppSyndicationRequest (tag.Url);
			this.mLoading.Visible = true;
			this.Game.Model.SyndicationReaderModel.RequestSyndication (this.mCurrentRequest, this.AppSyndicationRequestDone);
		}

		private void FillNewsItems ()
		{
		
			IEnumerable<AppSyndicationDataObject> availableSyndications = this.Game.Model.SyndicationReaderModel.GetAvailableSyndications ();
			IEnumerable<GUIComponent> items = ListItemCreator.FromStringNameables (this.Game, availableSyndications.Cast<INameString> ());
			this.mNewsSelection.NewsSelection.Items.SetItems (items,true);
			// Index 0 is chosen after each refill, so a refresh or a language switch resets the
			// view to the first feed.
			this.mNewsSelection.NewsSelection.SelectAndInvoke (0);
		}
	}
}
