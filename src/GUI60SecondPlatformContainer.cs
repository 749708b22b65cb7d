/*
 * Runs the sixty-second trading screen and turns a call or put press into a take-position request
 * for the game logic. It creates a side container with the call and put buttons, a hidden timer
 * and a top view. The top view reports the amount through SetPrice and the chosen expiry through
 * SetExpiry. The base class reports asset and option changes through the On... overrides, which
 * set mRule. A press goes through only when a rule, a non-negative price and asset 0 are all
 * present, and the stored expiry rides along in AdditionalData.
 */
using System;
using UnityEngine;
using System.Linq;

namespace AssemblyCSharp
{
    public class GUI60SecondPlatformContainer : GUISplitPlatformContainer
    {


        protected GUIBinarySideContainerBase mSideContainer { get; private set; }
        protected GUI60SecondsTopView mTopView { get; private set; }

        public GUI60SecondPlatformContainer(PrivotiaApplicationBase app, string name, App60SecondGame sixtySecGame)
            : base(app, name, AppLayoutNames.Unity_Container_Binary,1)
        {
            m60SecGame = sixtySecGame;
            // The field is assigned inside the AddChild call, so the field and the child list hold
            // the same side container. CreateSideContainer is virtual, so a subclass can supply a
            // different one.
            AddChild(mSideContainer = CreateSideContainer(app));
            AddChild(mTimer = new GUITimerLayout(app, AppLayoutNames.Unity_Binary_Label_Time_Remaining));
            mTimer.Visible = false;
            // mTopView is assigned only in CreateTopView, so that method must already have run
            // when this line executes; otherwise this call throws a NullReferenceException.
            mTopView.SetGameLogic(this.m60SecGame);

            mSideContainer.OnCallPress += CallPress;
            mSideContainer.OnPutPress += PutPress;
        }

        public void SetExpiry(int expiry)
        {
            mExpiry = expiry;
            RefreshSideContainer();
        }

        protected virtual GUIBinarySideContainerBase CreateSideContainer(PrivotiaApplicationBase app)
        {
            return new GUIBinaryPlatformSideContainer(app, null);
        }




        public override string PlatfromName
        {
            get
            {
                return "sixtySeconds";
            }
        }


        /// <summary>
        /// Each guard returns silently. A press does nothing before a rule is chosen, before an
        /// amount is entered (mPrice starts at -1) or before an asset is selected. A price of
        /// exactly 0 passes the check.
        /// </summary>
        void CallPress(object sender, EventArgs args)
        {
            if (mRule == null)
                return;

            if (mPrice < 0)
                return;
            var asset = GetAsset(0);
            if (asset == null)
                return;

            var position = new AppTakePositionData(this.m60SecGame.GameName, this.mRule, asset, this.mPrice, GamePositionDirection.Call);
            position.AdditionalData = new object[] { mExpiry };

            m60SecGame.StartTakePositionLogic(position);
        }


        /// <summary>
        /// Differs from CallPress only in sending GamePositionDirection.Put.
        /// </summary>
        void PutPress(object sender, EventArgs args)
        {
            if (mRule == null)
                return;
            if (mPrice < 0)
                return;

            var asset = GetAsset(0);
            if (asset == null)
                return;

            var position = new AppTakePositionData(this.m60SecGame.GameName, this.mRule, asset, this.mPrice, GamePositionDirection.Put);
            position.AdditionalData = new object[] { mExpiry };
            m60SecGame.StartTakePositionLogic(position);
        }



        /// <summary>
        /// The price is highlighted in the side container before it is stored. The stored value is
        /// what CallPress and PutPress send.
        /// </summary>
        public void SetPrice(decimal price)
        {
            this.mSideContainer.SelectPrice(price);
            mPrice = price;
        }


        protected override GUIAbstractPlatformTopView CreateTopView()
        {
            mTopView = new GUI60SecondsTopView(this.Game, this);
            mTopView.OverrideMatcher = new AppDeskMatcher(new GameCustomAnchorMatcher(new Vector2(0f, 0f)), new GameCustomAnchorMatcher(new Vector2(0f, 0f)), new GameCustomAnchorMatcher(new Vector2(1f, 1f)), new GameCustomAnchorMatcher(new Vector2(1f, 1f)));
            return mTopView;
        }

        protected override GUIAbstractPlatformGraphView CreateGraphView()
        {
            var res = new GUIBinaryPlatformGraphView(this.Game);
            res.OverrideMatcher = new AppDeskMatcher(new GameCustomAnchorMatcher(new Vector2(0f, 0f)), new GameCustomAnchorMatcher(new Vector2(0f, 0f)), new GameCustomAnchorMatcher(new Vector2(1f, 1f)), new GameCustomAnchorMatcher(new Vector2(1f, 1f)));
            return res;
        }

        /// <summary>
        /// Keeps the user's expiry choice across an asset change. It remembers the selected expiry
        /// id, clears the option, and loads the new asset's first rule. It then re-selects the same
        /// expiry, or the first one if none was selected. SelectAndInvoke fires TimeSelected in the
        /// top view, which ends in SetExpiry here.
        /// </summary>
        protected override void OnAssetSelected(int index, AppPlatformAssetData asset)
        {
            var name = mTopView.GetSelected();
            SelectOption(0, null);
            RefreshRules();
            if (name == null)
            {
                mTopView.SelectFirst();
            }
            else
            {
                mTopView.SelectItem(name);
            }


        }

        /// <summary>
        /// Takes the first option the option filter offers for asset 0 and makes it the current
        /// rule in both the top view and the base class. With no options, FirstOrDefault yields
        /// null and both are cleared. An asset without an id changes nothing. Cast throws if any
        /// option is not an AppPlatfrom60SecRule.
        /// </summary>
        public void RefreshRules()
        {
            var asset = GetAsset(0);
            if (asset == null)
                return;

            if (asset.id.HasValue)
            {
                var rules =
                    m60SecGame.OptionFilter.AssetAvailableOptions(asset.id.Value).Cast<AppPlatfrom60SecRule>();
                var rule = rules.FirstOrDefault();
                mTopView.SetRule(rule);
                SelectOption(0, rule);
            }
        }



        protected override void OnStreamingAssetChanged(int index)
        {
            var asset = GetAsset(index);
            var graphData = GetGraphDataRequest(index);
            if (graphData == null)
                return;
            // These defaults apply when the asset carries no digit counts.
            var tailDigits = 5;
            var pipTailDigits = 0;

            if (asset != null)
            {
                if (asset.tailDigits.HasValue)
                {
                    tailDigits = asset.tailDigits.Value;
                }
                if (asset.pipTailDigits.HasValue)
                {
                    pipTailDigits = asset.pipTailDigits.Value;
                }

            }

            mSideContainer.SetAsset(asset, GetStreamingAsset(index), tailDigits, pipTailDigits);
            GraphView.SetAsset(graphData);
        }

        protected override void Update()
        {
            base.Update();
        }

        public override void RefreshData()
        {
            base.RefreshData();
        }

        protected override void OnExit()
        {
            base.OnExit();
            mRule = null;
            GraphView.SetAsset(null);
        }
        protected override void OnEnter()
        {
            mTopView.SelectFirst();
        }



        /// <summary>
        /// A negative expiry, meaning no valid time has been chosen, gives the side container a
        /// null option. Otherwise it gets the current rule. The expiry is passed in both cases.
        /// </summary>
        void RefreshSideContainer()
        {
            if (mExpiry < 0)
            {
                mSideContainer.SelectOption(null, new object[] { mExpiry });
            }
            else
            {
                mSideContainer.SelectOption(mRule, new object[] { mExpiry });
            }
        }


        /// <summary>
        /// A null option clears mRule. An option of another type makes the cast throw.
        /// </summary>
        protected override void OnOptionSelected(int index, AppPlatformOptionBase option)
        {
            mTimer.Visible = false;
            mRule = (AppPlatfrom60SecRule)option;
            RefreshSideContainer();
        }


        protected override void OnAssetChanged(int index)
        {

        }

        public override void SelectNone()
        {
            base.SelectNone();
            mRule = null;
            this.GraphView.SetAsset(null);
        }


        App60SecondGame m60SecGame;
        AppPlatfrom60SecRule mRule;
        GUITimerLayout mTimer;
        /// <summary>
        /// -1 means no amount has been entered yet. CallPress and PutPress refuse to act while the
        /// price is negative.
        /// </summary>
        decimal mPrice = -1;
        /// <summary>
        /// -1 means no expiry has been chosen, and RefreshSideContainer then passes a null option.
        /// </summary>
        int mExpiry = -1;
        bool mConfirmHooked = true;

    }
}
