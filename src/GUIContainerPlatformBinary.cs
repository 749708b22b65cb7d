/*
 * Hosts a binary-option trading screen made of a top view for the investment and expiry, a graph,
 * a side container with call and put buttons, and a countdown timer. The price goes from the top
 * view's currency input through SetPrice into the side container and mPrice, and the option goes
 * from the top view's combo through SelectOption to OnOptionSelected. A call or put press combines
 * the option, the price and the asset at index 0 into a position request for the game logic.
 * Selecting an asset reloads the options and picks the first one, while exit or SelectNone clears
 * the option and the graph.
 */
using System;
using System.Linq;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIContainerPlatformBinary : GUISplitPlatformContainer
    {
        private AppBinaryGame mBinaryGame;
        protected GUIBinarySideContainerBase mSideContainer { get; private set; }
        protected GUIPlatformBinaryTopView mTopView { get; private set; }
        private AppPlatformBinaryOption mOption;
        private GUITimerLayout mTimer;
        /// <summary>
        /// The value -1 means no price has been entered yet, and presses are ignored until SetPrice
        /// stores a non-negative value.
        /// </summary>
        private decimal mPrice = -1;

        private bool mConfirmHooked = true;

        public AppPlatformBinaryOption SelectedOption
        {
            get { return mOption; }
        }

        public GUIContainerPlatformBinary(PrivotiaApplicationBase app, string name, AppBinaryGame binaryGame)
            : base(app, name, AppLayoutNames.Unity_Container_Binary, 1)
        {
            this.mBinaryGame = binaryGame;
            this.AddChild(this.mSideContainer = this.CreateSideContainer(app));
            this.AddChild(this.mTimer = new GUITimerLayout(app, AppLayoutNames.Unity_Binary_Label_Time_Remaining));
            
            mTimer.Visible = false;

            // mTopView is assigned only in CreateTopView, so this line needs that override to have
            // run before the constructor body.
            mTopView.SetGameLogic(this.mBinaryGame);

            this.mSideContainer.OnCallPress += this.CallPress;
            this.mSideContainer.OnPutPress += this.PutPress;
            // The side container's next-option button moves the expiry selection forward through
            // the top view.
            mSideContainer.mNextOption.OnClick += NextOptionClick;
        }

        public bool HasNextOption()
        {
            return mTopView.HasNext();
        }

        private void NextOptionClick()
        {
            mTopView.SelectNext();
        }

        protected virtual GUIBinarySideContainerBase CreateSideContainer(PrivotiaApplicationBase app)
        {
            return new GUIBinaryPlatformSideContainer(app, this);
        }

        public override string PlatfromName
        {
            get { return "binary"; }
        }

        /// <summary>
        /// A press is ignored unless an option is selected, a price has been set and is accepted by
        /// the game's validation, and there is an asset at index 0.
        /// </summary>
        private void CallPress(object sender, EventArgs args)
        {

            if (this.mOption == null)
                return;

            if (mPrice < 0)
                return;

            if (!this.mBinaryGame.ValidatePrice(mPrice))
                return;

            AppPlatformAssetData asset = this.GetAsset(0);
            if (asset == null)
                return;

            var data = new AppTakePositionData(mBinaryGame.GameName, this.mOption, asset, mPrice, GamePositionDirection.Call);
            this.mBinaryGame.StartTakePositionLogic(data);
        }

        /// <summary>
        /// This runs the same checks as CallPress, and only the direction of the position differs.
        /// </summary>
        private void PutPress(object sender, EventArgs args)
        {
            if (this.mOption == null)
                return;

            if (mPrice < 0)
                return;

            if (!this.mBinaryGame.ValidatePrice(mPrice))
                return;

            AppPlatformAssetData asset = this.GetAsset(0);
            if (asset == null)
                return;

            var data = new AppTakePositionData(mBinaryGame.GameName, this.mOption, asset, mPrice, GamePositionDirection.Put);
            this.mBinaryGame.StartTakePositionLogic(data);
        }

        public void SetPrice(decimal price)
        {
            this.mSideContainer.SelectPrice(price);
            this.mPrice = price;
        }

        protected override GUIAbstractPlatformTopView CreateTopView()
        {
            mTopView = new GUIPlatformBinaryTopView(Game, this);
            // The graph view in CreateGraphView uses the same four anchor matchers, so both views
            // are placed by the same rule.
            mTopView.OverrideMatcher = new AppDeskMatcher(
            new GameCustomAnchorMatcher(new Vector2(0.0f, 0.0f)),
            new GameCustomAnchorMatcher(new Vector2(0.0f, 0.0f)),
            new GameCustomAnchorMatcher(new Vector2(1.0f, 1.0f)),
            new GameCustomAnchorMatcher(new Vector2(1.0f, 1.0f)));         
            
            return mTopView;
        }

        protected override GUIAbstractPlatformGraphView CreateGraphView()
        {
            var containterGraph = new GUIBinaryPlatformGraphView(Game);

             containterGraph.OverrideMatcher =  new AppDeskMatcher(
            new GameCustomAnchorMatcher(new Vector2(0.0f, 0.0f)),
            new GameCustomAnchorMatcher(new Vector2(0.0f, 0.0f)),
            new GameCustomAnchorMatcher(new Vector2(1.0f, 1.0f)),
            new GameCustomAnchorMatcher(new Vector2(1.0f, 1.0f)));

       
            return containterGraph;
        }

        protected override void OnAssetSelected(int index, AppPlatformAssetData asset)
        {
            // The option is cleared first, then the new asset's options are loaded and the first
            // one is selected.
            SelectOption(0, null);
            RefreshOptions();
            mTopView.SelectFirst();
        }

        public void RefreshOptions()
        {
            AppPlatformAssetData asset = GetAsset(0);

            if (asset == null)
                return;

            // An asset without an id leaves the option list unchanged.
            if (asset.id != null)
            {
                var options = mBinaryGame.OptionFilter.AssetAvailableOptions(asset.id.Value).Cast<AppPlatformBinaryOption>();
                // A selected option that the new list no longer contains is cleared, so a later
                // press cannot use it.
                if (mOption != null)
                    if (!options.Contains(mOption))
                        SelectOption(0, null);
                mTopView.SetOptions(options);
            }
 
        }

        protected void ShowGraph(int index)
        {
            AppPlatformAssetData asset = GetAsset(index);
            AppGraphDataRequest requester = GetGraphDataRequest(index);

            GameLogger.DebugLog("asset changed - request");

            if (requester == null)
                return;

            // The defaults are 5 tail digits and 0 pip digits when the asset does not say.
            int tailDigits = 5;
            int pip = 0;

            if (asset != null)
            {
                if (asset.tailDigits != null)
                    tailDigits = asset.tailDigits.Value;
                if (asset.pipTailDigits != null)
                    pip = asset.pipTailDigits.Value;

            }

            // The side container gets the asset and its digit counts for display, and then the
            // graph is pointed at the request.
            GameStreamingAsset streamingAsset = GetStreamingAsset(index);
          
            mSideContainer.SetAsset(asset, streamingAsset, tailDigits,pip);
            GraphView.SetAsset(requester);

        }

        protected override void OnStreamingAssetChanged(int index)
        {
            ShowGraph(index);
        }

        protected override void Update()
        {
            base.Update();
            // Once an option is selected, the countdown starts the first time expiry falls within
            // the no-position window. For example, with a 2-minute window and expiry 90 seconds
            // away, now plus 120 seconds is past expiry, so the timer starts with 90 seconds left
            // and the 2-minute window. The timer's Visible flag keeps it from being restarted.
            if (mOption!=null)
                if (!mTimer.Visible)
                {
                    var nowTime = Game.Model.Time.UtcNow;
                    var noPositionTime = TimeSpan.FromMinutes(mOption.noPositionTime.Value);

                    var noPosStartTime = (nowTime) + noPositionTime;

                    if (noPosStartTime > GameCommon.UnixTimeStampToDateTime(mOption.endDateTimestamp.Value))
                    {
                        mTimer.Visible = true;
                        mTimer.StartCountdown(GameCommon.UnixTimeStampToDateTime(mOption.endDateTimestamp.Value)-nowTime, noPositionTime); 
                    }
                }
        }

        public override void RefreshData()
        {
            base.RefreshData();
        }

        protected override void OnExit()
        {
            base.OnExit();
            // Clearing the option also stops the timer check in Update, and presses do nothing
            // until another option is chosen.
            mOption = null;
            GraphView.SetAsset(null);
        }

        protected override void OnOptionSelected(int index, AppPlatformOptionBase option)
        {
            // Hiding the timer rearms the check in Update for the newly selected option.
            mTimer.Visible = false;
            mOption = (AppPlatformBinaryOption)option;
            mSideContainer.SelectOption(mOption, null);
        }

        protected override void OnAssetChanged(int index)
        {

        }

        public override void SelectNone()
        {
            base.SelectNone();
            mOption = null;
            GraphView.SetAsset(null);
        }
    }
}
