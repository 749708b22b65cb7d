/*
 * Base popup that draws a caption row and a three-piece background image behind its list panel.
 * Subclasses report through SetFill where a middle fill band starts and ends. OnLayout calls
 * SetFill on each layout and places the top, middle and bottom images around that band. When
 * HasFill is off, it instead uses a top piece sized to the caption and hides the middle. The
 * images are not children of the list panel: Update and DoWindow update and draw them directly,
 * before the base content, so they appear behind it.
 */
namespace AssemblyCSharp
{
    using System;
    using UnityEngine;

    public abstract class GUICaptionDialog : GUITablePopupBase
    {
        private string mCaptionTerm;
        private GUIImage mGradientStart;
        private GUIImage mFill;
        private GUIImage mGradientContinue;

        public GUICaptionDialog(PrivotiaApplicationBase app,string name,string captionTerm) : base(app,AppLayoutNames.Unity_Popup_Confirmation,app.Resources.DefultPopup,false)
        {
            // Outside clicks do not close caption dialogs.
            this.ExitOnOutsideClick = false;
            this.mCaptionTerm = captionTerm;
            this.Caption.SetCaptionTerm(this.mCaptionTerm);
        }

        public GUIDialogCaptionLayout Caption { get; private set; }
        public bool HasFill { get; set; }
        public float FillStart { get; set; }
        public float FillEnd { get; set; }

        public override void OnLayout(Rect newPosition)
        {
            base.OnLayout(newPosition);
            // SetFill runs before the positions are read, so subclasses can set FillStart and
            // FillEnd from the children just laid out.
            this.SetFill();
            if (this.HasFill)
            {
                this.mGradientStart.DrawableName = Game.Resources.SpriteSheetCommon.Unity_PopupBIG_Top.Name;
                this.mFill.DrawableName = Game.Resources.SpriteSheetCommon.Unity_PopupBIG_middle.Name;
                this.mGradientContinue.DrawableName = Game.Resources.SpriteSheetCommon.Unity_PopupBIG_bottom.Name;
                this.mFill.Visible = true;
                // The bands are cut from the popup rect. With Position spanning y 0 to 500,
                // FillStart 120 and FillEnd 320, the top covers 0–120, the fill 120–320, and the
                // bottom runs from 320 to the list panel's bottom. Setting y first moves the rect;
                // setting yMax then fixes its bottom.
                Rect r = Position;
                r.yMax = this.FillStart;
                this.mGradientStart.Position = r;
                
                r = Position;
                r.y = this.FillStart;
                r.yMax = this.FillEnd;
                this.mFill.Position = r;
                
                r = Position;
                r.y = this.FillEnd;
                r.yMax = ListPanel.Position.yMax;
                this.mGradientContinue.Position = r;
            }
            else
            {
                this.mGradientStart.DrawableName = Game.Resources.SpriteSheetCommon.Unity_Popup_Top.Name;
                this.mGradientContinue.DrawableName = Game.Resources.SpriteSheetCommon.Unity_Popup_bottom.Name;
                this.mFill.Visible = false;
                Rect r = Position;
                // The top piece is only as tall as the caption; the bottom piece covers the rest
                // of the popup.
                r.height = Caption.Position.height;
                this.mGradientStart.Position = r;
                
                r = Position;
                r.y = Caption.Position.yMax;
                r.yMax = Position.yMax;
                this.mGradientContinue.Position = r;
            }
        }
        
        protected override void Update()
        {
            base.Update();
            this.mGradientStart.DoUpdate();
            this.mFill.DoUpdate();
            this.mGradientContinue.DoUpdate();
        }

        protected override void OnGUI()
        {
            base.OnGUI();
        }

        protected override void DoWindow(int id)
        {
            // Drawn before base.DoWindow, so the list panel content lands on top.
            this.mGradientStart.DoGUI();
            this.mFill.DoGUI();
            this.mGradientContinue.DoGUI();
            base.DoWindow(id);
        }

        protected override IGameDrawable LoadBackground(bool mirror)
        {
            return null;
        }

        protected override void AddChildren()
        {
            this.mGradientStart = new GUIImage(Game, string.Empty, Game.Resources.SpriteSheetCommon.Unity_PopupBIG_Top.Name);
            this.mFill = new GUIImage(Game, string.Empty, Game.Resources.SpriteSheetCommon.Unity_PopupBIG_middle.Name);
            this.mGradientContinue = new GUIImage(Game, string.Empty, Game.Resources.SpriteSheetCommon.Unity_PopupBIG_bottom.Name);
            this.mGradientStart.VerticalStretch = true;
            this.mGradientStart.HorizontalStretch = true;
            this.mFill.VerticalStretch = true;
            this.mFill.HorizontalStretch = true;
            this.mGradientContinue.VerticalStretch = true;
            this.mGradientContinue.HorizontalStretch = true;
            // The caption is the first child of the list panel, so it sits above any rows that
            // subclasses add after calling this.
            ListPanel.AddChild(Caption = new GUIDialogCaptionLayout(Game, null));
            Caption.CloseButton.OnClick += new Action(this.closeButtonClick);
        }

        private void closeButtonClick()
        {
            // Ignores clicks while the dialog is not shown or is mid-pop, so a double click pops
            // it back once.
            if (this.IsPopped && !this.IsPopping)
            {
                this.PopBack();
            }
        }

        public abstract void SetFill();
    }
}
