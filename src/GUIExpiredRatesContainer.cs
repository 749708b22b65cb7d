/*
 * Shows a paged list of expired rates, filtered by a date and asset selection, under a row of
 * column captions. RequestData reads the filters and asks the model for one page, starting at
 * offset mCount, and keeps the returned handle. RateResult drops any response whose handle is not
 * the latest one, puts the new rows in place of the loading item, and adds the loading item back
 * when a full page arrived. Scrolling to the last item loads the next page. Requery, Refresh and a
 * "Canceled" connection refresh restart from offset 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class GUIExpiredRatesContainer : GUILayoutPanel
	{
		/// <summary>
		/// Filter panel that supplies the From date and the Asset selection; its Requery event
		/// restarts loading from the first page.
		/// </summary>
		GUIExpiredPositionSelection mSelection;
		public GUIScrollList mScrollListItems{private set;get;}
		public GUICaptionContainer mCaptionContainer{private set;get;}
		
		public bool IsMain{set;get;}
		
		/// <summary>
		/// Handle of the most recent GetExpiredRates call; RateResult compares against it so that
		/// responses to superseded requests are ignored.
		/// </summary>
		object mOperationHandle;
		GUILoadingAnimation mLoading;
		/// <summary>
		/// Number of list items already loaded, used as the skip offset of the next request; 0
		/// means the next request rebuilds the list from scratch.
		/// </summary>
		int mCount = 0;
		/// <summary>
		/// Page size; a response that adds at least this many items is taken to mean more pages
		/// exist.
		/// </summary>
		int mTakeCount = 20;
		
		
		/// <summary>
		/// Set by a "Canceled" position refresh; Update then reloads once mTimeToCancel seconds
		/// have passed since mTimeCanceled.
		/// </summary>
		bool mCanceled = false;
		float mTimeCanceled = 0f;
		float mTimeToCancel = 3f;
		
		/// <summary>
		/// True only when the last page was full, which allows LastVisible to fetch another page.
		/// </summary>
		bool mHasNext = false;
		
		public GUIExpiredRatesContainer(PrivotiaApplicationBase app, string name, bool isMainScreen) : this(app, name, AppLayoutNames.Unity_Container_Expired_Rates, isMainScreen)
		{
		}
		
		public GUIExpiredRatesContainer(PrivotiaApplicationBase app, string name, string layoutName, bool isMainScreen) : base(app, name, layoutName)
		{
			IsMain = isMainScreen;
			// The main screen and the embedded view use different layouts for both the scroll list
			// and the captions.
			AddChild(mScrollListItems = new GUIScrollList(app, IsMain? AppLayoutNames.Unity_Scrollarea : AppLayoutNames.Unity_ScrollList_Positions));
			AddChild(mCaptionContainer = new GUICaptionContainer(app,
				IsMain? AppLayoutNames.Unity_Expired_Captions : AppLayoutNames.Unity_Captions,
				new string[]{}));
			// Anchors (0,0) to (1,1) make the list and captions stretch over the whole panel.
			mScrollListItems.OverrideMatcher = new AppDeskMatcher(
				new GameCustomAnchorMatcher(new Vector2(0, 0)),
				new GameCustomAnchorMatcher(new Vector2(0,0)),
				new GameCustomAnchorMatcher(new Vector2(1,1)),
				new GameCustomAnchorMatcher(new Vector2(1,1)));
			
			mCaptionContainer.OverrideMatcher = new AppDeskMatcher(
				new GameCustomAnchorMatcher(new Vector2(0, 0)),
				new GameCustomAnchorMatcher(new Vector2(0,0)),
				new GameCustomAnchorMatcher(new Vector2(1,1)),
				new GameCustomAnchorMatcher(new Vector2(1,1)));
			AddChild(mSelection = new GUIExpiredPositionSelection(app, AppLayoutNames.Unity_Combo_Container_expired));
			mSelection.OverrideMatcher = new GameRelativeDistanceMatcher(app.ResourceManager);
			// The loading animation is not a child of the panel; it is added to and removed from
			// the scroll list as a placeholder row.
			mLoading = new GUILoadingAnimation(Game, string.Empty, Game.Resources.SpriteSheetCommon.Unity_Loading_Round_small.Name);
			
			mCaptionContainer.Visible = true;
			mCaptionContainer.ResetValues(new List<string>(){
					app.NativeTerms.mobileApps.asset,
					app.NativeTerms.mobileApps.expiryDate,
					app.NativeTerms.mobileApps.expiryRate,
					app.NativeTerms.downloadApp.MainScreenExpiryChart},
				AppLayoutNames.Unity_Expired_Captions);
			
			mSelection.Requery += OnRequery;
			mScrollListItems.LastItemVisible += LastVisible;
			mScrollListItems.OnItemSelected += ListItemSelected;
			app.Model.Connection.OnPositionDataRefresh += OnPositionDataRefresh;
			
		}
		
		private void OnRequery()
		{
			mCount = 0;
			RequestData();
		}
		
		private void OnPositionDataRefresh(object sender, EventArgs e)
		{
			// Only the "Canceled" argument matters; Update uses the recorded time to delay the
			// reload.
			if(e is SimpleEventArgs && (e as SimpleEventArgs).Arg == "Canceled")
			{
				mTimeCanceled = Time.time;
				mCanceled = true;
			}
		}
		
		public override void OnLayout(Rect newPosition)
		{
			// After the base layout, moves the captions' left edge to match the scroll list so the
			// columns line up with the rows.
			base.OnLayout (newPosition);
			Rect pos = mCaptionContainer.Position;
			pos.xMin = mScrollListItems.Position.xMin;
			mCaptionContainer.Position = pos;
		}
		
		protected override void Update ()
		{
			base.Update ();
			// For example, a cancel at Time.time 10 causes a reload from offset 0 on the first
			// Update after time 13.
			if(mCanceled && (Time.time - mTimeCanceled) > mTimeToCancel)
			{
				mCanceled = false;
				mCount = 0;
				RequestData();
			}
		}
		
		
		private void ListItemSelected(object sender, GameItemSelectedEventArgs args)
		{
			GameLogger.DebugLog("item selected");
			if(args.Item is IScrollListCollapseItem)
			{
				int collapseIndex = (args.Item as IScrollListCollapseItem).CollapseIndex;
				// A collapse index of -1 means the item does not belong to a collapsible group.
				if(collapseIndex != -1)
				{
					GameLogger.DebugLog("collapse called");
					mScrollListItems.ToogleCollapse(collapseIndex);
				}
			}
		}
		
		private void LastVisible()
		{
			// Fired when the list's last item comes into view, which is the trailing loading row
			// when mHasNext is true.
			if(mHasNext)
				RequestData();
		}
		
		public void AlignCenter()
		{
			mSelection.AlignCenter();
		}
		
		private void ClearList()
		{
			mScrollListItems.Clear();
			mLoading.RequestLayout();
			mScrollListItems.AddItem(mLoading);
			mScrollListItems.RequestLayout();
		}
		
		public void RequestData()
		{
			// A first-page request empties the list and shows only the loading row until
			// RateResult arrives.
			if(mCount == 0)
				ClearList();
			DateTime? from = mSelection.From.Selection;
			if(!from.HasValue)
				from = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day);
			int? assetId = null;
			GUIComponent item = mSelection.Asset.SelectedItem;
			// No selected asset leaves assetId null; a selected item without asset data sends 0.
			if(item != null)
			{
				AppPlatformAssetData asset = item.Tag as AppPlatformAssetData;
				if(asset != null)
					assetId = asset.id.Value;
				else
					assetId = 0;
			}
			
			// Passes the offset, page size, date and optional asset id; RateResult receives the
			// response and checks it against this handle.
			mOperationHandle = Game.Model.GetExpiredRates(mCount, mTakeCount, from, assetId, RateResult);
		}
		
		private void RateResult(ExpiredRatesEventArgs args)
		{
			// A response from an older request, such as one made before a requery, is discarded
			// here.
			if(!object.ReferenceEquals(mOperationHandle, args.Action))
				return;
			mOperationHandle = null;
			// The first page replaces the whole list; a later page removes only the trailing
			// loading row that the previous page added.
			if(mCount == 0)
				mScrollListItems.Clear();
			else
			{
				if(mScrollListItems.Count > 0)
					mScrollListItems.RemoveAt(mScrollListItems.Count - 1);
			}
			
			if(args.Data != null)
			{
				int oldCount = mScrollListItems.Count;
				List<GUIComponent> comps = CreateExpiredRatesList(args.Data, mScrollListItems);
				if(IsMain)
					foreach(var comp in comps)
						if(comp is GUIExpiredRateListItem)
							((GUIExpiredRateListItem)comp).DeclareAsMainView();
				mScrollListItems.AddItems(comps);
				// oldCount now holds how many list items this response added, which may not equal
				// the number of data rows. For example, 20 added on the first page gives mCount
				// 20, a loading row and mHasNext true; 7 added gives mHasNext false.
				oldCount = mScrollListItems.Count - oldCount;
				mCount += oldCount;
				if(oldCount >= mTakeCount)
				{
					mLoading.RequestLayout();
					mScrollListItems.AddItem(mLoading);
					mHasNext = true;
				}
				else
					mHasNext = false;
			}
			mScrollListItems.Visible = true;
			mScrollListItems.RequestLayout();
			// Resets the list's last-item tracking after its contents changed.
			mScrollListItems.ResetLastItemEvent();
			
		}
		
		private List<GUIComponent> CreateExpiredRatesList(IEnumerable<AppExpiredRatesInnerObject> rates, GUIScrollList parentList)
		{
			return ListItemCreator.FromExpiredRates(Game, rates, parentList);
		}
		
		public void Refresh()
		{
			// Same as a requery: restarts from offset 0 with the current filters.
			OnRequery();
		}
	}
}
