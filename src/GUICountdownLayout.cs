/*
 * Panel that stacks a word-wrapped message label, a round loading animation and a countdown, each
 * exposed as a read-only property for callers to fill and show or hide.
 */
using System;

namespace AssemblyCSharp
{
    public class GUICountdownLayout : GUILayoutPanel
    {

        public GUICountdownLayout(PrivotiaApplicationBase app, String name)
            : base(app, name, AppLayoutNames.Unity_CountDown_Layout)
        {
            AddChild(MessageLabel = new GUILabel(Game, AppLayoutNames.Unity_Label_Message, string.Empty, Game.Resources.ConfirmationDialogMassageFont));
            MessageLabel.WordWrap = true;
            AddChild(LoadingAnimation = new GUILoadingAnimation(Game, AppLayoutNames.Unity_Image_Loader, Game.Resources.SpriteSheetCommon.Unity_Loader_Round.Name));
            // GUICountdown takes the layout name before the app, unlike the other children.
            AddChild(CountDown = new GUICountdown(AppLayoutNames.Unity_Countdown, Game, Game.Resources.ConfirmationDialogCountDownFont));
        }


        public GUILabel MessageLabel { get; private set; }

        public GUILoadingAnimation LoadingAnimation { get; private set; }

        public GUICountdown CountDown { get; private set; }
    }
}
