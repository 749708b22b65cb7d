/*
 * Switches a panel that has a background between a centred loading animation and its normal child
 * content. EnterLoadingMode shows the animation and EnterDataMode hides it, and either one can
 * also change the visibility of the children. OnLayout sizes the animation to its default size as
 * adjusted by the resource manager and centres it in the panel. Update and OnGUI drive the
 * animation each frame along with the base panel. The scroll list's current clip rectangle is
 * picked up once, on the first GUI pass after each layout.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUILoadingLayoutPanel : GUIBackgroundLayoutPanel
    {
        #region members

        /// <summary>
        /// When false, changing the children's visibility skips the Background component, so the
        /// background keeps its current visibility.
        /// </summary>
        private bool mIncludeBackground;
        /// <summary>
        /// OnLayout clears this so that OnGUI applies the scroll list clip again once after every
        /// relayout.
        /// </summary>
        private bool mClipSet;
        protected GUILoadingAnimation mLoadingAnim;
        protected bool mIsAnimating;
        protected bool mIsDataMode;
        #endregion

        public GUILoadingLayoutPanel(PrivotiaApplicationBase app,
                                     string name,
                                     string layoutName,
                                     string backgroundName,
                                     bool horizStretch,
                                     bool vertStretch,
                                     bool includeBg) : base(app, name, layoutName, backgroundName, horizStretch, vertStretch)
        {
            // The animation starts hidden; EnterLoadingMode shows it and EnterDataMode hides it.
            mLoadingAnim = new GUILoadingAnimation(Game, "Fill", Game.Resources.SpriteSheetCommon.Unity_Loading_Round_small.Name);
            mLoadingAnim.Visible = false;
            mIncludeBackground = includeBg;
        }

        public override void OnLayout(Rect newPosition)
        {
            base.OnLayout(newPosition);
            mLoadingAnim.RequestLayout();
            float sizeX = Game.ResourceManager.AdjustDimention(mLoadingAnim.DefaultSizeX);
            float sizeY = Game.ResourceManager.AdjustDimention(mLoadingAnim.DefaultSizeY);
            Rect r = new Rect(0, 0, sizeX, sizeY);
            // Setting center after the size keeps the width and height and moves the rectangle so
            // that the animation sits in the middle of the panel.
            r.center = newPosition.center;
            mLoadingAnim.Position = r;
            mClipSet = false;
        }

        protected override void Update()
        {
            base.Update();
            mLoadingAnim.DoUpdate();
        }

        protected override void OnGUI()
        {
            base.OnGUI();
            mLoadingAnim.DoGUI();
            if (!mClipSet ) {
                mClipSet = true;
                // If no clip rectangle is set on this first pass, the flag is still set, so no
                // clip is applied until the next OnLayout clears it.
                if (GUIScrollList.CurrentClipRect != null) {
                    mLoadingAnim.QuickClip = GUIScrollList.CurrentClipRect;
                }
            }
        }
        #region Public methods
        /// <summary>
        /// Passing true hides the children (the background too, but only when mIncludeBackground is
        /// set). Passing false leaves them as they are, so the spinner is drawn together with the
        /// content.
        /// </summary>
        public void EnterLoadingMode(bool makeChildrenVisible)
        {
            mIsAnimating = true;
            mLoadingAnim.Visible = true;
            if (makeChildrenVisible) {
                SetChildrenVisible(false);
            }
        }

        /// <summary>
        /// Passing true shows the children again. Passing false hides only the animation.
        /// </summary>
        public void EnterDataMode(bool makeChildrenVisible)
        {
            mIsAnimating = false;
            mLoadingAnim.Visible = false;
            if (makeChildrenVisible) {
                SetChildrenVisible(true);
            }
        }

        private void SetChildrenVisible(bool enable)
        {
            foreach(GUIComponent child in Children) {
                if (child == Background) {
                    if (mIncludeBackground) {
                        child.Visible = enable;
                    }
                } else {
                    child.Visible = enable;
                }
            }
        }
        #endregion
    }
}
