/*
 * Base for the position list panels: a scroll list of rows with a caption row, both stretched over
 * the panel, and after each layout the captions' left edge is lined up with the list's.
 */
namespace AssemblyCSharp
{
    using UnityEngine;

    public class GUIPositionContainerBase : GUILayoutPanel
    {
        public GUIScrollList mScrollListItems { get; private set; }

        public GUICaptionContainer mCaptionContainer { get; private set; }

        public GUIPositionContainerBase(PrivotiaApplicationBase app, string name, string layoutName)
            : base(app, name, layoutName)
        {
            this.AddChild(this.mScrollListItems = new GUIScrollList(app, AppLayoutNames.Unity_ScrollList_Positions));
            this.AddChild(this.mCaptionContainer = new GUICaptionContainer(app, AppLayoutNames.Unity_Captions, new string[0]));

            // Both children are anchored from (0,0) to (1,1) so that they stretch with the panel.
            mScrollListItems.OverrideMatcher = new AppDeskMatcher(new GameCustomAnchorMatcher(new Vector2(0, 0)), new GameCustomAnchorMatcher(new Vector2(0, 0)),
                                                                  new GameCustomAnchorMatcher(new Vector2(1, 1)), new GameCustomAnchorMatcher(new Vector2(1, 1)));
            mCaptionContainer.OverrideMatcher = new AppDeskMatcher(new GameCustomAnchorMatcher(new Vector2(0, 0)), new GameCustomAnchorMatcher(new Vector2(0, 0)),
                                                                   new GameCustomAnchorMatcher(new Vector2(1, 1)), new GameCustomAnchorMatcher(new Vector2(1, 1)));
        }

        public override void OnLayout(Rect newPosition)
        {
            base.OnLayout(newPosition);
            // Runs after base.OnLayout has placed the children; it moves only the caption row's
            // xMin to the scroll list's xMin and leaves its other edges unchanged.
            Rect tempPos = this.mCaptionContainer.Position;
            tempPos.xMin = this.mScrollListItems.Position.xMin;
            this.mCaptionContainer.Position = tempPos;
        }
    }
}
