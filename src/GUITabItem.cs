/*
 * Builds a tab for a multi-select bar, laid out as a side tab or a top tab, with an icon, caption,
 * selected background and an inner click button. Toogle shows the background and swaps to the
 * clicked icon when the tab is selected. SetEnabled dims the tab and blocks its clicks, and
 * OnClickWithArgs fires only while the tab is enabled. SetOpenPositionNotification adds a badge
 * with the number of open positions, and Update then refreshes it about once a second.
 */
using System;
using System.Linq;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUITabItem : GUILayoutPanel,IGUIClickable,IGUIDisable,IGUIToogleClickable
    {
        #region Members

        private GUIImage mTab;
        private GUIImage mBack;
        private GUIButton mAll;
        private string mDrawable;
        private string mClickDrawable;
        private string mClickBack;
        private bool mEnabled = true;
        private bool mIsSide;
        /// <summary>
        /// Set only by SetOpenPositionNotification. Until then the badge children are null and
        /// Update does not refresh.
        /// </summary>
        private bool mHasOpenPositionsNotification;
        /// <summary>
        /// Refresh interval in seconds of real time. The last-refresh time starts at 0.
        /// </summary>
        private float mTimeToRefreshNotification = 1f;
        private float mLastTimeNotificationRefresh;
        private int mOpenPositionsCount = -1;
        #endregion

        public GUITabItem(PrivotiaApplicationBase app, string name, bool isSide, string drawable, string clickDrawable,string textResource) : 
            base(app,name,isSide ? AppLayoutNames.Unity_Multiselect_Side_Button : AppLayoutNames.Unity_Multiselect_Upper_Button) {
                string clickBg = app.Resources.SpriteSheetCommon.Unity_Multiselect_Top_Bg.Name;
                mIsSide = isSide;
                if (isSide) {
                    clickBg = app.Resources.SpriteSheetCommon.Unity_Multiselect_Side_Bg.Name;
                }
                mClickBack = clickBg;
                mDrawable = drawable;
                mClickDrawable = clickDrawable;
                AddChild(mAll = new GUIButton(app, "Fill", null, null));
                AddChild(mBack = new GUIImage(app,"Fill",null));
                // A side tab's background stretches vertically and a top tab's stretches
                // horizontally.
                mBack.HorizontalStretch = !isSide;
                mBack.VerticalStretch = isSide;
                AddChild(Caption = new GUILabel(app, AppLayoutNames.Unity_Label_btn,string.Empty,app.Resources.TabItemFont));
                Caption.SetResourceText(textResource);
                Caption.Alignment = TextAnchor.UpperCenter;
                mBack.DrawableName = mClickBack;
            Caption.WordWrap = true;
                AddChild(Icon = new GUIImage(app, AppLayoutNames.Unity_Icon_btn, drawable));
                // Sets the unselected look before the click handler is attached.
                Toogle(false);
                mAll.OnClick += () =>
                {
                    // Clicks on a disabled tab are dropped here as well as by mAll.Enabled.
                    if(mEnabled && OnClickWithArgs != null)  {
                        OnClickWithArgs(this, EventArgs.Empty);
                    } 
                };
        }
        #region Events
        public event EventHandler OnClickWithArgs;
        #endregion
        #region Getters and Setters
        public GUILabel Caption { get; private set; }
        public GUIImage Icon { get; private set; }
        public GUIImage NotificationIcon { get; private set; }
        public GUILabel NotificationCaption { get; private set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Each call adds new badge children and points the properties at them. It refreshes at
        /// once, so the badge is correct before the first timed Update.
        /// </summary>
        public void SetOpenPositionNotification()
        {
            AddChild(NotificationIcon = new GUIImage(Game, AppLayoutNames.Unity_Notification_icon, Game.Resources.SpriteSheetCommon.Unity_Notification_icon.Name));
            // The icon and the count label use the same layout name, so the number is drawn over
            // the badge icon.
            AddChild(NotificationCaption = new GUILabel(Game, AppLayoutNames.Unity_Notification_icon, "1", Game.Resources.NotificationFont));
            NotificationCaption.Alignment = TextAnchor.MiddleCenter;
            mHasOpenPositionsNotification = true;
            RefreshOpenPositionsNotification();
        }
        #endregion

        #region private  methods
        private void RefreshOpenPositionsNotification()
        {
            // When logged out the badge is hidden and the cached count is forgotten, so the first
            // refresh after logging in sets the badge again.
            if (!Game.Model.Connection.IsLoggedIn) {
                NotificationIcon.Visible = false;
                NotificationCaption.Visible = false;
                mOpenPositionsCount = -1;
                return;
            }
            // The count is capped at 99 to fit the badge. Visibility and text change only when the
            // count changes; mOpenPositionsCount starts at -1, so the first refresh always sets
            // them.
            int currentCount = Mathf.Min(Game.Model.CountOpenPositions(), 99);
            if (currentCount != mOpenPositionsCount) {
                NotificationIcon.Visible = currentCount > 0;
                NotificationCaption.Visible = currentCount > 0;
                mOpenPositionsCount = currentCount;
                NotificationCaption.Text = mOpenPositionsCount.ToString();
            }
        }
        #endregion
        #region Override Methods
        protected override void Update()
        {
            base.Update();
            // Uses realtimeSinceStartup, so the interval does not depend on the time scale. For
            // example, after a refresh at 10.0 s, the next one happens on the first frame after
            // 11.0 s.
            if (mHasOpenPositionsNotification && (Time.realtimeSinceStartup - mLastTimeNotificationRefresh) > mTimeToRefreshNotification) {
                mLastTimeNotificationRefresh = Time.realtimeSinceStartup;
                RefreshOpenPositionsNotification();
            }
        }
        #endregion
        #region Interface overrides

        public void Toogle(bool toogleState)
        {
            mAll.Toogle(toogleState);
            Caption.Selected = toogleState;
            // Reads IsToggled just after mAll.Toogle, so the background follows the inner button's
            // actual state.
            mBack.Visible = IsToggled;
            if (IsToggled) {
                Icon.DrawableName = mClickDrawable;
            } else {
                Icon.DrawableName = mDrawable;
            }
        }
        #endregion
        #region IGUIToogleClickable
        public bool IsToggled
        {
            get { return mAll.IsToggled; }
        }
        #endregion
        #region IGUIDisable implementation

        public void SetEnabled(bool enabled)
        {
            mEnabled = enabled;
            mAll.Enabled = enabled;
            if (mEnabled) {
                Alpha = 1;
            } else {
                // A disabled tab is drawn at 30% opacity.
                Alpha = .3f;
            }
        }
        #endregion
    }
}
