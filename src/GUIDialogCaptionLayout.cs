/*
 * Dialog header with a caption label and a close button. The button is exposed for callers to
 * hook, and the caption can be set from a resource term or as raw text.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIDialogCaptionLayout : GUIBackgroundLayoutPanel
    {
        private GUILabel mCaption;
        
        
        public GUIDialogCaptionLayout(PrivotiaApplicationBase app, String captionTerm)
            : this(app, String.Empty, captionTerm)
        {
        }

        public GUIDialogCaptionLayout(PrivotiaApplicationBase app, String name, String captionTerm)
            : base(app, name, AppLayoutNames.Unity_Dialog_Caption, null)
        {
            AddChild(mCaption = new GUILabel(app, AppLayoutNames.Unity_Label_Caption, string.Empty, app.Resources.DialogCaptionLayputFont));
            mCaption.SetResourceText(captionTerm);

            AddChild(CloseButton = new GUIButton(Game, AppLayoutNames.Unity_Image_IconX, app.Resources.SpriteSheetCommon.Unity_Image_IconX_Blue.Name));
        }


        public GUIButton CloseButton { get; private set; }

        /// <summary>
        /// SetCaptionTerm resolves a term through SetResourceText, whereas SetText assigns the
        /// string as given. GetText returns whatever the label currently holds, from either path.
        /// </summary>
        public void SetCaptionTerm(String term)
        {
            mCaption.SetResourceText(term);
        }
        public void SetText(string text)
        {
            mCaption.Text = text;
        }

        public string GetText()
        {
            return mCaption.Text;
        }
    }
}
