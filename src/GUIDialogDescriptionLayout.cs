/*
 * Dialog body with three mutually exclusive modes: message, processing and description. Each Enter
 * method shows one set of widgets and hides the rest, so the last call decides what is visible.
 * Description mode shows the caption and description, message mode shows a word-wrapped message,
 * and processing mode shows only the loading animation.
 */
using System;

namespace AssemblyCSharp
{
    public class GUIDialogDescriptionLayout : GUIBackgroundLayoutPanel
    {
        private GUILabel mMessage;
        private GUILabel mCaption;
        private GUILabel mDecription;
        
        private GUILoadingAnimation mLoadingAnimation;
        public GUIDialogDescriptionLayout(PrivotiaApplicationBase app, String name) :
            base(app, name , AppLayoutNames.Unity_Layout_Popup_Description, null)
        {
            AddChild(mCaption = new GUILabel(app, AppLayoutNames.Unity_Label_Caption, String.Empty, app.Resources.DialogDescriptionLayoutCaptionFont));
            AddChild(mDecription = new GUILabel(app, AppLayoutNames.Unity_Label_Description, String.Empty, app.Resources.DialogDescriptionLayoutFont));
            AddChild(mMessage = new GUILabel(app, AppLayoutNames.Unity_Label_Message, String.Empty, app.Resources.DialogDescriptionLayoutMassageFont));
            mMessage.WordWrap = true;
            AddChild(mLoadingAnimation = new GUILoadingAnimation(Game, AppLayoutNames.Unity_Image_ProgressBar, Game.Resources.SpriteSheetCommon.Unity_Loader_Round.Name));
        }

        public void EnterMessageMode(String term)
        {
            mMessage.Visible = true;
            mMessage.SetResourceText(term);
            mCaption.Visible = false;
            mDecription.Visible = false;
            mLoadingAnimation.Visible = false;
        }

        /// <summary>
        /// Leaves all label texts as they were, so a later mode shows stale text unless it sets a
        /// new term; only EnterDescriptionMode and EnterMessageMode set text.
        /// </summary>
        public void EnterProcessingMode()
        {
            mDecription.Visible = false;
            mCaption.Visible = false;
            mLoadingAnimation.Visible = true;
            mMessage.Visible = false;
        }

        /// <summary>
        /// Both terms are set before visibility changes, so the labels already hold the new text
        /// when they appear.
        /// </summary>
        public void EnterDescriptionMode(String captionTerm, String descTerm)
        {
            mCaption.SetResourceText(captionTerm);
            mDecription.SetResourceText(descTerm);
            mDecription.Visible = true;
            mCaption.Visible = true;
            mLoadingAnimation.Visible = false;
            mMessage.Visible = false;
        }
    }
}
