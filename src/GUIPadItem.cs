/*
 * Wraps one inner component of type T in a padded pad-label layout, with a height that follows the
 * inner component's content. A subclass supplies CreateInnerItem, which the constructor calls, and
 * GetInnerComponentHeight, which GetHeight adds to the layout's padding above and below the inner
 * item.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public abstract class GUIPadItem<T> : GUILayoutPanel,IScrollListHeight where T : GUIComponent
    {
        #region Constructors
        public GUIPadItem(PrivotiaApplicationBase app,string name) : 
            base(app,name,AppLayoutNames.Unity_Layout_Pad_Label) {
                DefaultMatcher = new GUIRelativeDistanceMatcher(app);
            // This abstract call runs inside the base constructor, so the subclass constructor
            // body has not run yet when CreateInnerItem executes.
            InnerItem = CreateInnerItem(app, AppLayoutNames.Unity_Label_Data);
            AddChild(InnerItem);
        }
        #endregion

        #region Getters and Setters
        public T InnerItem { get; private set; }
        #endregion

        #region IScrollListHeight implementation
        public float GetHeight(float width)
        {
            // Example: width 300 with a default size of 200x100 gives a default height of 150. If
            // the inner item is placed at y 10 with yMax 130 and measures 80 tall at its width,
            // the result is 80 + 10 + (150 - 130) = 110.
            float defaultHeight = width * DefaultSizeY / DefaultSizeX;
            Rect defaultInnerItemRect = new Rect(0, 0, width, defaultHeight);
            Rect squeezedInnerItemRect = GetComponentPosition(InnerItem, defaultInnerItemRect);
            width = squeezedInnerItemRect.width;
            float height = GetInnerComponentHeight(width);
            height += squeezedInnerItemRect.y;
            height += defaultInnerItemRect.yMax - squeezedInnerItemRect.yMax;
            return height;
        }
        #endregion

        #region Virtual / Abstract methods

        public abstract T CreateInnerItem(PrivotiaApplicationBase app,string name);
        public abstract float GetInnerComponentHeight(float innerWidth);

        #endregion
    }
}
