/*
 * Dialog button bar with horizontally stretched approve and cancel buttons. It switches between a
 * single centred approve button and the two-button arrangement by renaming the approve button's
 * layout slot and requesting a relayout.
 */
using System;

namespace AssemblyCSharp
{
    public class GUIDialogButtonLayout : GUILayoutPanel
    {

        public GUIDialogButtonLayout(PrivotiaApplicationBase app)
            : this(app, String.Empty)
        {
        }

        public GUIDialogButtonLayout(PrivotiaApplicationBase app, String name)
            : base(app, name, AppLayoutNames.Unity_Layout_Dialog_Buttons)
        {
            ApproveButton = new GUIButton(app, AppLayoutNames.Unity_Button_OK, app.Resources.SpriteSheetCommon.Unity_Btm_BTN_Deposit.Name);
            ApproveButton.HorizontalStretch = true;
            CancelButton = new GUIButton(app, AppLayoutNames.Unity_Button_Cancel, app.Resources.SpriteSheetCommon.Unity_Button_Cancel.Name);
            CancelButton.HorizontalStretch = true;
            AddChild(ApproveButton);
            AddChild(CancelButton);
        }


        public GUIButton ApproveButton { get; private set; }

        public GUIButton CancelButton { get; private set; }


        public void SetOneButtonLayout()
        {
            ApproveButton.SetUniqeName(AppLayoutNames.Unity_Button_OK_middle);
            CancelButton.Visible = false;
            RequestLayout();
        }
        

        /// <summary>
        /// Only the approve button's layout name is restored; cancel visibility is left as it is,
        /// so a bar switched to one button keeps its cancel button hidden.
        /// </summary>
        public void SetTwoButtonLayout()
        {
            ApproveButton.SetUniqeName(AppLayoutNames.Unity_Button_OK);
            RequestLayout();
        }
    }
}
