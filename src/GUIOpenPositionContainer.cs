/*
 * Shows the open positions of one game and keeps them live. FillList rebuilds the rows through the
 * game's view info, and the rows are rebuilt when the container becomes visible, cleared and
 * disposed when it hides, and rebuilt again after a position is finally approved. Once per second,
 * Update keeps a static countdown for each sixty-seconds position, and OnGUI passes each countdown
 * to its list row. Every 0.1 seconds Update calls DoButtons on the streaming rows. Initialize must
 * be called to subscribe to the take-position events.
 */
namespace AssemblyCSharp
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class GUIOpenPositionContainer : GUIPositionContainerBase, IMVCItem
    {
        private string mGameName;

        /// <summary>
        /// Static fields, so every instance shares them; each constructor call replaces them with
        /// new empty dictionaries.
        /// </summary>
        private static Dictionary<string, float> mPositionTimeDic;
        /// <summary>
        /// Seconds left per sixty-seconds position, keyed by PositionIdString, decreased by one on
        /// each one-second tick.
        /// </summary>
        private static Dictionary<string, double> mPositionStopWatchDic;

        public bool IsMain { get; set; }

        public GUIOpenPositionContainer(PrivotiaApplicationBase app, string name, string layoutName)
            : base(app, name, layoutName)
        {
            mPositionTimeDic = new Dictionary<string, float>();
            mPositionStopWatchDic = new Dictionary<string, double>();
            this.mScrollListItems.OnItemSelected += ListItemSelected;
            // OnApplicationEnd currently has an empty body.
            app.OnApplicationEnd += OnApplicationEnd;
        }
        public GUIOpenPositionContainer(PrivotiaApplicationBase app, string name)
            : this(app, name, AppLayoutNames.Unity_Container_Position_Info)
        {
        }

        private void OnApplicationEnd()
        {
        }

        public void Initialize()
        {
            Game.Model.TakePositionModel.OnPositionTaken += OnPositionTaken;
            Game.Model.TakePositionModel.OnPositionFinallyApproved += OnPositionFinallyApproved;
        }

        private void OnPositionTaken(object sender, TakePositionEventArgs args)
        {
        }

        /// <summary>
        /// Countdown in one-second ticks to a delayed refill; while it is negative it never reaches
        /// 0, so nothing is refilled.
        /// </summary>
        private long mRefillListTime = -1;

        /// <summary>
        /// Refills at once and then again three ticks later: 3 becomes 2, then 1, then 0, and on
        /// that tick Update calls FillList.
        /// </summary>
        private void OnPositionFinallyApproved(object sender, TakePositionEventArgs args)
        {
            this.FillList(this.mGameName);
            this.mRefillListTime = 3;
        }

        /// <summary>
        /// Visibility changes inherited from parents rebuild the list when the container is shown
        /// and dispose the rows when it is hidden.
        /// </summary>
        protected override void OnInheritedVisiblityChanged()
        {
            base.OnInheritedVisiblityChanged();
            if (this.InheritedVisible)
            {
                this.FillList(this.mGameName);
            }
            else
            {
                this.ClearList(true);
            }
        }

        public bool SetProfitEstimates { get; set; }

        /// <summary>
        /// Disposes each row that implements IDisposable before removing all rows.
        /// </summary>
        public void ClearList(bool layout)
        {
            foreach (var item in mScrollListItems)
            {
                var disposable = item as IDisposable;

                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            mScrollListItems.Clear(layout);
        }

        /// <summary>
        /// Returns 0 when the current game has no logic. Otherwise it adds the estimated profit of
        /// each streaming row that is expanded and has an asset, a position and a current rate;
        /// other rows add nothing.
        /// </summary>
        public decimal GetEstimatedProfits()
        {
            GameLogicBase logic = this.Game.Model.GetGameLogic(this.mGameName);
            if (logic == null)
            {
                return 0M;
            }
            decimal result = 0M;
            foreach (GUIComponent current in this.mScrollListItems)
            {
                GUIStreamingListItemBase streamingItem;
                if ((streamingItem = (current as GUIStreamingListItemBase)) != null && !streamingItem.IsCollapsed && streamingItem.CurrentAsset != null && streamingItem.StreamPosition != null)
                {
                    decimal? currentRate = streamingItem.CurrentAsset.CurrentRate;
                    if (currentRate.HasValue)
                    {
                        result += logic.GetEstimatedProfit(streamingItem.StreamPosition, currentRate.Value);
                    }
                }
            }
            return result;
        }

        protected override void OnGUI()
        {
            base.OnGUI();

            // Each frame, every sixty-seconds row whose position id has a countdown is given the
            // current value.
            foreach (var item in mScrollListItems)
            {
                var sixtySecItem = item as GUISixtySecListItem;
                if (sixtySecItem != null)
                {
                    var pos = sixtySecItem.PlatformPosition as App60SecPlatformPosition;
                    string posIdString = pos.PositionIdString;
                    if (mPositionStopWatchDic.ContainsKey(posIdString))
                    {
                        sixtySecItem.Tick(mPositionStopWatchDic[posIdString]);
                    }
                }
            }
        }

        private float mLastTimeTick = 0f;
        private float mLastTimeTickDoButtons = 0f;
        private float mNextUpdate = 0.4f;

        protected override void Update()
        {
            base.Update();

            // This block runs at most once per real-time second.
            if (Time.realtimeSinceStartup - mLastTimeTick >= 1f)
            {
                mLastTimeTick = Time.realtimeSinceStartup;
                var removers = new List<Action>();
                var positions = new List<AppPlatformPositionBase>();

                // Positions of all four game ids are scanned, so countdowns exist no matter which
                // game the list shows.
                positions.AddRange(Game.Model.GetPositionsByGameId("binary"));
                positions.AddRange(Game.Model.GetPositionsByGameId("longTerm"));
                positions.AddRange(Game.Model.GetPositionsByGameId("pairs"));
                positions.AddRange(Game.Model.GetPositionsByGameId("sixtySeconds"));

                foreach (var pos in positions)
                {
                    if (pos is App60SecPlatformPosition)
                    {
                        var sixtySecPosition = pos as App60SecPlatformPosition;
                        var posId = sixtySecPosition.PositionIdString;
                        if (!mPositionStopWatchDic.ContainsKey(posId))
                        {
                            // A new countdown starts at the smaller of seconds-to-end plus 3 and
                            // the full duration. For example, with 45 s left of a 60 s position it
                            // starts at min(48, 60) = 48.
                            mPositionStopWatchDic.Add(posId, Mathf.Min((int)(sixtySecPosition.endDate.Value - Game.Model.Time.UtcNow).TotalSeconds + 3, (int)(sixtySecPosition.endDate.Value - sixtySecPosition.startDate.Value).TotalSeconds));
                        }
                    }
                }

                // Changes are queued as actions because a dictionary cannot be changed while a
                // foreach runs over it.
                foreach (var item in mPositionStopWatchDic)
                {
                    var key = item.Key;
                    var value = item.Value;

                    // The value is read before this tick's decrease, so an entry at 0 is decreased
                    // to -1 and then removed in the same tick.
                    if (value <= 0)
                    {
                        removers.Add(() => RemoveFromStopWatch(key));
                    }
                    removers.Add(() => DecreaseValueOnStopWatch(key));
                }
                // Actions run in reverse order, so for an expired entry the decrease runs before
                // the removal.
                for (int i = removers.Count - 1; i >= 0; i--)
                {
                    removers[i]();
                    removers.RemoveAt(i);
                }
                this.mRefillListTime--;
                if (mRefillListTime == 0)
                {
                    this.FillList(mGameName);
                }
            }
            // At most every 0.1 s of real time, streaming rows get a DoButtons call.
            if (Time.realtimeSinceStartup - mLastTimeTickDoButtons >= 0.1f)
            {
                mLastTimeTickDoButtons = Time.realtimeSinceStartup;
                foreach (var item in mScrollListItems)
                {
                    if (item is GUIStreamingListItemBase)
                    {
                        ((GUIStreamingListItemBase)item).DoButtons();
                    }
                }
            }
        }

        private void RemoveFromStopWatch(string posId)
        {
            if (mPositionStopWatchDic.ContainsKey(posId))
            {
                mPositionStopWatchDic.Remove(posId);
            }
        }

        private void DecreaseValueOnStopWatch(string posId)
        {
            if (mPositionStopWatchDic.ContainsKey(posId))
            {
                mPositionStopWatchDic[posId]--;
            }
        }

        /// <summary>
        /// Records the game even when it is null, so later refills and profit sums use it. It then
        /// rebuilds the rows from the model's positions for that game and passes the shared time
        /// dictionary to the view info.
        /// </summary>
        public void FillList(string game)
        {
            this.mGameName = game;
            if (game == null)
            {
                return;
            }
            mNextUpdate = -1f;
            ClearList(false);
            IGameViewInfo viewInfo = ((PrivotiaApplication) Game).GetGameViewInfo(game);
            if (viewInfo != null)
            {
                this.mCaptionContainer.ResetValues(viewInfo.Captions, viewInfo.CaptionLayout(0));

                var positions = Game.Model.GetPositionsByGameId(game);

                this.mScrollListItems.SetItems(viewInfo.CreateOpenPositionsList(0, Game, positions, mScrollListItems, mPositionTimeDic), false);
                // When this container is not the main view, streaming rows are marked as a
                // secondary view.
                if (!IsMain)
                {
                    foreach (var item in mScrollListItems)
                    {
                        if (item is GUIStreamingListItemBase)
                        {
                            ((GUIStreamingListItemBase) item).DeclareAsSecondaryView();
                        }
                    }
                }
            }
            this.mScrollListItems.RequestLayout();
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

    }
}
