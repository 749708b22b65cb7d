/*
 * Draws a segmented loading bar as Count cells side by side: each cell is a background gradient
 * with an empty or full sprite centred on it. OnLayout fetches the three sprites, then
 * CalculateRects splits the panel width into equal cells and gives each cell a slice of the 0..1
 * amount. Setting Amount changes the fill at once, while AdanceTo resets it to zero and lets
 * Update ease it toward a target. Paint runs in OnGUI, and ProccessEvent accepts only repaint
 * events.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUILoadingProgressBar : GUILayoutPanel
    {
        #region Fields
        /// <summary>
        /// One cell: the rectangle its sprite is drawn in, and the part of the overall amount that
        /// it stands for.
        /// </summary>
        struct LoadingProgressBarRect
        {
            public Rect Position;
            public float MinAmount;
            public float MaxAmount;
        }

        private float mAmount;
        private LoadingProgressBarRect[] mRects;
        private Rect[] mBgRects;
        private IGameDrawable mFill;
        private IGameDrawable mEmpty;
        private IGameDrawable mBg;
        private int mCount;
        /// <summary>
        /// Non-null only while an eased advance is running. Setting Amount cancels it.
        /// </summary>
        private float? mAdvanceTarget;
        /// <summary>
        /// Once AdanceTo sets this, cells fill from left to right. Before that, the slices are
        /// assigned in reverse so the rightmost cell fills first. Nothing in this class sets it
        /// back to false.
        /// </summary>
        private bool mAddToAmount;

        #endregion

        #region Constructors
        public GUILoadingProgressBar(PrivotiaApplicationBase app, string name) : base(app, name, AppLayoutNames.Unity_Languages) {

        }
        #endregion

        #region Getters and Setters
        public float Amount
        {
            get { return mAmount; }
            set
            {
                mAmount = value;
                mAdvanceTarget = null;
            }
        }

        public int Count
        {
            get { return mCount; }
            // CalculateRects reads mBg and mFill, so this setter needs OnLayout to have loaded the
            // sprites first.
            set { mCount = value; CalculateRects(); }
        }
        #endregion

        #region Public methods
        public void AdanceTo(float target)
        {
            // Starts from empty, switches to left-to-right slice order and rebuilds the cells
            // before setting the target, so Update eases up from 0.
            mAmount = 0;
            mAddToAmount = true;
            CalculateRects();
            mAdvanceTarget = target;
        }
        #endregion

        #region Override methods
        public override void OnLayout(Rect newPosition)
        {
            base.OnLayout(newPosition);
            mFill = Game.ResourceManager.GetDrawable(Game.Resources.SpriteSheetCommon.Unity_Loader_Full.Name, newPosition);
            mEmpty = Game.ResourceManager.GetDrawable(Game.Resources.SpriteSheetCommon.Unity_Loader_Empty.Name, newPosition);
            mBg = Game.ResourceManager.GetDrawable(Game.Resources.SpriteSheetCommon.Unity_Loader_Gradient.Name, newPosition);
            CalculateRects();
        }

        protected override void Update()
        {
            base.Update();
            if (mAdvanceTarget != null) {
                // Lerp by deltaTime moves a fraction of the remaining gap each frame, so it slows
                // near the target. Within 0.01 it snaps to the target and the animation ends.
                mAmount = Mathf.Lerp(mAmount, mAdvanceTarget.Value, Time.deltaTime);
                if (Math.Abs(mAmount - mAdvanceTarget.Value) < .01f) {
                    mAmount = mAdvanceTarget.Value;
                    mAdvanceTarget = null;
                }
            }
        }
        #endregion

        #region Private methods

        private void CalculateRects()
        {
            mRects = new LoadingProgressBarRect[Count];
            mBgRects = new Rect[Count];
            // The background width comes from the gradient sprite stretched to the panel height.
            // ratio then scales the fill sprite by the same factor, so it keeps its size relative
            // to the background.
            float bgWidth = GameCommon.GetWidthProportionalStrech(Position.height,mBg);
            float bgHeight = Position.height;

            float ratio = bgWidth / mBg.Width;
            float width = mFill.Width * ratio;
            float height = mFill.Height * ratio;
            for(int i = 0; i < mRects.Length;++i) {
                // Cells start at equal fractions of the panel width. For example, with Count 4, x
                // 0 and width 200, they start at 0, 50, 100 and 150. Each cell is bgWidth wide, so
                // cells overlap or leave gaps when bgWidth is not width / Count.
                mBgRects[i].x = Position.x + (i / (float)Count) * Position.width;
                mBgRects[i].y = Position.y;
                mBgRects[i].width = bgWidth;
                mBgRects[i].height = bgHeight;

                mRects[i].Position = mBgRects[i];
                mRects[i].Position.width = width;
                mRects[i].Position.height = height;
                mRects[i].Position.center = mBgRects[i].center;
                // With Count 4, the left-to-right order gives cell 0 the slice 0..0.25 and cell 3
                // the slice 0.75..1. The reverse branch writes slice i into cell Count-1-i, so
                // cell 3 gets 0..0.25 and cell 0 gets 0.75..1.
                if (mAddToAmount) {
                    mRects[i].MinAmount = i / (float)Count;
                    mRects[i].MaxAmount = (i + 1) / (float)Count;
                } else {
                    mRects[mRects.Length - i - 1].MinAmount = i / (float)Count;
                    mRects[mRects.Length - i - 1].MaxAmount = (i + 1) / (float)Count;
                }
            }
        }

        private void Paint()
        {
            // Nothing is drawn until OnLayout has loaded all three sprites.
            if (mFill == null || mEmpty == null || mBg == null) {
                return;
            }
            for (int i = 0; i < mRects.Length; ++i) {
                mBg.Draw(mBgRects[i]);
            }
            for (int i = 0; i < mRects.Length; ++i) {
                // For Amount 0.6 with four left-to-right cells, cells 0 and 1 draw full, cell 3
                // (min 0.75) draws empty and cell 2 (0.5..0.75) is partly filled. An amount
                // exactly equal to a slice's max also takes the partial branch, with fillRatio 1.
                if (mAmount > mRects[i].MaxAmount) {
                    mFill.Draw(mRects[i].Position);
                } else if (mAmount < mRects[i].MinAmount) {
                    mEmpty.Draw(mRects[i].Position);
                } else {
                    mEmpty.Draw(mRects[i].Position);
                    // Tracing cell 2 with Amount 0.6: (0.6 - 0.5) / 0.25 = 0.4. subSetRect places
                    // the fill over the lower 0.4 of the cell in GUI coordinates, where y grows
                    // downward, so the cell fills from the bottom up over the empty sprite.
                    float fillRatio = (Amount - mRects[i].MinAmount) / (mRects[i].MaxAmount - mRects[i].MinAmount);
                    Rect subSet = new Rect(0, 0, 1, fillRatio);
                    Rect subSetRect = new Rect(0, 1f - fillRatio, 1, fillRatio);
                    Rect draw = GameCommon.SubRect(mRects[i].Position, subSetRect);
                    mFill.DrawSubset(draw, subSet);
                }
            }
        }

        protected override void OnGUI()
        {
            base.OnGUI();
            Paint();
        }

        public override bool ProccessEvent(EventType type)
        {
            return type == EventType.Repaint;
        }
        #endregion
    }
}
