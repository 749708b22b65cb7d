/*
 * Shows a paged list of a game's expired positions, filtered by a start date and an optional asset
 * from the selection combo. RequestData asks the game logic for mTakeCount items starting at
 * offset mCount and remembers the returned handle. PositionResult accepts only the reply to that
 * handle, appends the rows and decides whether another page exists. A loading spinner sits at the
 * end of the list while a page is pending or more pages remain, and when it scrolls into view
 * LastVisible asks for the next page. A "Canceled" position-data refresh reloads from the first
 * page after a three-second delay.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIExpiredPositionsContainer : GUIPositionContainerBase
    {
        public GUIExpiredPositionsContainer(PrivotiaApplicationBase app, string name)
            : this(app, name, AppLayoutNames.Unity_Container_Position_expired)
        {
        }

        public void AlignCenter()
        {
            this.mSelection.AlignCenter();
        }

        private GUIExpiredPositionSelection mSelection;

        private GameLogicBase mLogic;

        /// <summary>
        /// Handle of the latest request; replies carrying any other action are ignored as stale.
        /// </summary>
        private object mOperationHandle = null;

        public bool IsMain { get; set; }

        /// <summary>
        /// Page size: the number of rows asked for per request.
        /// </summary>
        private int mTakeCount = 20;

        /// <summary>
        /// Offset of the next page: the number of rows received so far since the last reset to 0.
        /// </summary>
        private int mCount = 0;

        /// <summary>
        /// True when the last page came back full, meaning more rows may exist.
        /// </summary>
        private bool mHasNext = false;

        private string[] mExpiredPositionCaptions;

        private string[] mPairsExpiredPositionCaptions;

        private GUILoadingAnimation mLoading;

        private IGameViewInfo mViewInfo;

        private bool mCanceled;

        private float mTimeCanceled;

        /// <summary>
        /// Delay in seconds between a "Canceled" notice and the reload it triggers.
        /// </summary>
        private float mTimeToCancel = 3f;

        public GUIExpiredPositionsContainer(PrivotiaApplicationBase app, string name, string layoutName)
            : base(app, name, layoutName)
        {
            this.AddChild(this.mSelection = new GUIExpiredPositionSelection(app, AppLayoutNames.Unity_Combo_Container_expired));
            this.mSelection.OverrideMatcher = new GameRelativeDistanceMatcher(app.ResourceManager);
            mLoading = new GUILoadingAnimation(this.Game, string.Empty, this.Game.Resources.SpriteSheetCommon.Unity_Loading_Round_small.Name);
            this.mCaptionContainer.Visible = true;
            this.mSelection.Requery += OnRequery;
            this.mScrollListItems.LastItemVisible += LastVisible;
            this.mScrollListItems.OnItemSelected += ListItemSelected;
            app.Model.Connection.OnPositionDataRefresh += OnPositionDataRefresh;
        }

        /// <summary>
        /// Only a SimpleEventArgs whose Arg is "Canceled" is acted on; it records the time and
        /// leaves the reload to Update.
        /// </summary>
        private void OnPositionDataRefresh(object sender, EventArgs e)
        {
            SimpleEventArgs simpleArg;
            if ((simpleArg = e as SimpleEventArgs) != null && simpleArg.Arg == "Canceled")
            {
                mTimeCanceled = Time.time;
                mCanceled = true;
            }
        }

        protected override void Update()
        {
            base.Update();
            // For example, a notice at Time.time 10.0 causes a reload from offset 0 on the first
            // frame after 13.0.
            if (mCanceled && Time.time - this.mTimeCanceled > this.mTimeToCancel)
            {
                mCanceled = false;
                mCount = 0;
                this.RequestData();
            }
        }

        private void ListItemSelected(object sender, GameItemSelectedEventArgs args)
        {
            GameLogger.DebugLog("item selected");
            if (args.Item is IScrollListCollapseItem)
            {
                int index = ((IScrollListCollapseItem)args.Item).CollapseIndex;
                if (index != -1)
                {
                    GameLogger.DebugLog("collapse called");
                    this.mScrollListItems.ToogleCollapse(index);
                }
            }
        }

        /// <summary>
        /// Triggered when the last list item, the spinner, becomes visible; it fetches the next
        /// page only if the previous page was full.
        /// </summary>
        private void LastVisible()
        {
            if (this.mHasNext)
            {
                this.RequestData();
            }
        }

        /// <summary>
        /// A filter change restarts paging from the first page.
        /// </summary>
        private void OnRequery()
        {
            this.mCount = 0;
            this.RequestData();
        }

        /// <summary>
        /// Does nothing until SelectGame has set a game logic. At offset 0 the list is first
        /// replaced by the spinner alone.
        /// </summary>
        public void RequestData()
        {
            if (this.mLogic == null)
            {
                return;
            }

            if (this.mCount == 0)
            {
                this.ClearList();
            }

            DateTime? from = this.mSelection.From.Selection;

            int? assetId = null;
            
            // The asset filter applies only when the selected combo item's Tag is an
            // AppPlatformAssetData; otherwise assetId stays null.
            GUIComponent item = this.mSelection.Asset.SelectedItem;
            if (item != null)
            {
                AppPlatformAssetData data;
                if ((data = item.Tag as AppPlatformAssetData) != null)
                {
                    assetId = data.id.Value;
                }
            }

            this.mOperationHandle = this.mLogic.GetExpiredPositions(this.mCount, this.mTakeCount, from,
                                                                    assetId, this.PositionResult);
        }

        /// <summary>
        /// Empties the list and leaves the loading spinner as its only item while the first page
        /// loads.
        /// </summary>
        private void ClearList()
        {
            this.mScrollListItems.Clear(false);

            this.mLoading.RequestLayout();
            this.mScrollListItems.AddItem(this.mLoading, false);
            this.mScrollListItems.RequestLayout();
        }

        /// <summary>
        /// Worked paging: the first page returns 20 rows, so the spinner is cleared, 20 rows are
        /// added, mCount becomes 20, and the spinner is appended again with mHasNext true. The next
        /// request uses offset 20, and if it returns 7 rows, the trailing spinner is removed,
        /// mCount becomes 27, and mHasNext becomes false.
        /// </summary>
        private void PositionResult(ExpiredPositionsEventsArgs args)
        {
            if (!object.ReferenceEquals(this.mOperationHandle, args.Action))
            {
                return;
            }
            this.mOperationHandle = null;
            if (this.mCount == 0)
            {
                this.mScrollListItems.Clear(false);
            }
            else if (this.mScrollListItems.Count > 0)
            {
                // For later pages the last item is the spinner appended after the previous full
                // page, so it is removed before the new rows are added.
                this.mScrollListItems.RemoveAt(this.mScrollListItems.Count - 1, false);
            }
            if (args.Data != null)
            {
                int oldCount = mScrollListItems.Count;
                if (mViewInfo != null)
                {
                    var items = mViewInfo.CreateExpiredPositionsList(0, Game, args.Data, mScrollListItems);
                    if (IsMain)
                    {
                        foreach (var item in items)
                        {
                            if (item is GUIExpiredPositionListItem)
                            {
                                ((GUIExpiredPositionListItem) item).DeclareAsMainView();
                            }
                        }
                    }
                    this.mScrollListItems.AddItems(items, false);
                }

                // oldCount is reused to hold the number of rows just added, which is 0 when
                // mViewInfo is null.
                oldCount = this.mScrollListItems.Count - oldCount;
                this.mCount += oldCount;
                if (oldCount >= mTakeCount)
                {
                    this.mLoading.RequestLayout();
                    this.mScrollListItems.AddItem(this.mLoading, false);
                    this.mHasNext = true;
                }
                else
                {
                    this.mHasNext = false;
                }
            }
            this.mScrollListItems.Visible = true;
            this.mScrollListItems.RequestLayout();
            this.mScrollListItems.ResetLastItemEvent();
        }

        public override void OnLayout(Rect newPosition)
        {
            base.OnLayout(newPosition);
        }

        /// <summary>
        /// Switching game resets paging. A null game clears the logic and view info, so later
        /// RequestData calls do nothing; otherwise the captions are reset and the first page is
        /// requested.
        /// </summary>
        public void SelectGame(string game)
        {
            this.mSelection.SelectGame(game);
            this.mCount = 0;
            if (game == null)
            {
                this.mLogic = null;
                this.mViewInfo = null;
            }
            else
            {
                this.mLogic = Game.Model.GetGameLogic(game);
                mViewInfo = ((PrivotiaApplication) Game).GetGameViewInfo(this.mLogic.GameName);
                if (mViewInfo != null)
                {
                    this.mCaptionContainer.ResetValues(mViewInfo.ExpiredCaptions, mViewInfo.ExpiredCaptionLayout(0));
                }

                this.RequestData();
            }
        }
    }
}
