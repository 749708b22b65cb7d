/*
 * Builds a toggleable row button from an icon and a localized label, with an inner button named
 * "Fill" whose clicks become OnClickWithArgs. Toogle switches the icon between its normal and
 * selected drawables and marks the label as selected. IsToggled reads the state back from the
 * inner button. OnLayout starts the label where the icon ends, and MeasureWidth reports the width
 * the button needs at a given height.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIRichButton : GUILayoutPanel,IGUIClickable,IGUIToogleClickable,IWidthMeasurable
    {
        #region Members

        private string mLayoutName;
        private string mDrawableName;
        private string mDrawableNameSelected;
        private GUIButton mAll;
        #endregion

        #region Constructors
        public GUIRichButton(PrivotiaApplication app, string layoutName, string drawableName,
            string drawableNameSelected, string term) : base(app, layoutName,layoutName)
        {
            mLayoutName = layoutName;
            mDrawableName = drawableName;
            mDrawableNameSelected = drawableNameSelected;
            AddChild(Label = new GUILabel(app,
                                        AppLayoutNames.Unity_Label_Text,
                                        string.Empty, 
                                        app.Resources.PositionInfoOptionsFont));
            Label.SetResourceText(term);
            Label.Alignment = TextAnchor.MiddleLeft;
            AddChild(Image = new GUIImage(app, AppLayoutNames.Unity_Image_Icon, drawableName));
            // This button holds the toggle state that IsToggled and Toogle rely on. Its click is
            // turned into OnClickWithArgs, with this row as the sender.
            AddChild(mAll = new GUIButton(app, "Fill", null,null));
            mAll.OnClick += OnClick;
        }
        #endregion

        #region Events

        public event EventHandler OnClickWithArgs;
        #endregion

        #region Getters and Setters

        public GUILabel Label { get; set; }
        public GUIImage Image { get; set; }

        public void SetAlignment(TextAnchor anchor)
        {
            Label.Alignment = anchor;
        }
        #endregion
        #region GUI Event handling logic
        private void OnClick()
        {
            if (OnClickWithArgs != null) {
                OnClickWithArgs(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Override methods
        public override void OnLayout(Rect newPosition)
        {
            base.OnLayout(newPosition);
            // Moves the label's left edge to the icon's right edge and keeps the label's right
            // edge, so the text starts after the icon.
            Rect pos = Label.Position;
            pos.xMin = Image.Position.xMax;
            Label.Position = pos;
        }
        #endregion

        #region Public methods
        public float MeasureWidth(float height)
        {
            // Adds the measured width of the label text to the width derived from the default size
            // at this height, so a longer term reports a wider button.
            float width = GameCommon.GetWidthProportionalStrech(height, new Rect(0, 0, DefaultSizeX, DefaultSizeY));
            width += Label.MessureText(Label.Text).x;
            return width;
        }

        /// <summary>
        /// The inner button's toggle state, the label's selection and the icon drawable are changed
        /// together, so IsToggled and the visuals stay in step.
        /// </summary>
        public void Toogle(bool toogleState)
        {
            mAll.Toogle(toogleState);
            Label.Selected = toogleState;
            if (toogleState) {
                Image.DrawableName = mDrawableNameSelected;
            } else {
                Image.DrawableName = mDrawableName;
            }
        }
        #endregion
        #region IGUIToogleClickable implementation

        public bool IsToggled
        {
            get { return mAll.IsToggled; }
        }
        #endregion
    }
}
