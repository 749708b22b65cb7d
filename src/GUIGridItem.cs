/*
 * One grid cell: a caption label and a word-wrapped, centred data label, beside a thin vertical
 * separator image. All three get override matchers: the labels stretch proportionally, and the
 * separator uses a separator matcher and is cut vertically.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIGridItem : GUILayoutPanel
    {

        /// <summary>
        /// Uses the standard grid item layout; the three-argument form lets a grid pass its own
        /// item layout.
        /// </summary>
        public GUIGridItem(PrivotiaApplicationBase app, String name)
            : this(app, name, AppLayoutNames.Unity_Layout_Grid_Item)
        {
        }

        public GUIGridItem(PrivotiaApplicationBase app, String name, String layout)
            : base(app, name, layout)
        {
            try
            {
                AddChild(Seperator = new GUIImage(app, AppLayoutNames.Unity_Image_Separator, app.Resources.SpriteSheetCommon.Unity_Image_Popup_Ver_Sep.Name));
            }
            catch
            {
            }
            AddChild(Caption = new GUILabel(app, AppLayoutNames.Unity_Label_Caption, String.Empty, app.Resources.GridItemCaptionFont));
            AddChild(Data = new GUILabel(app, AppLayoutNames.Unity_Label_Data, String.Empty, app.Resources.DefaultGridFont));
            Caption.OverrideMatcher = new GameProportionalStrechLayoutMatcher();
            Data.OverrideMatcher = new GameProportionalStrechLayoutMatcher();
            Data.Alignment = TextAnchor.MiddleCenter;
            Seperator.DrawThin = true;
            Data.WordWrap = true;
            Seperator.OverrideMatcher = new GameSeperatorMatcher();
            Seperator.CutImageVertical = true;
        }


        public GUILabel Caption
        {
            get;
            private set;
        }

        public GUILabel Data
        {
            get;
            private set;
        }

        public GUIImage Seperator
        {
            get;
            private set;
        }
    }
}
