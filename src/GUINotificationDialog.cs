/*
 * Shows a one-button notice that pairs a message term with a tick image, or a cross image when the
 * type is "error". Pop opens it, and both the OK button and Close lead to PopBack. The PopBack
 * override raises OnClose after the base close, so subscribers learn of every delayed close made
 * through that method.
 */
namespace AssemblyCSharp
{
    
    
    public class GUINotificationDialog : GUICaptionDialog, IMVCItem, INotificationView
    {
        
        public event System.Action OnClose;
        
        private AppNotificationLayout mLayout;
        
        private GUIDialogButtonLayout mButtons;
        
        public GUINotificationDialog(PrivotiaApplicationBase app) : 
                base(app, AppLayoutNames.Unity_Popup_Confirmation, string.Empty)
        {
            this.ExitOnOutsideClick = true;
            this.Caption.CloseButton.Visible = true;
        }
        
        public void Open()
        {
            this.Pop();
        }

        public void Close()
        {
            this.PopBack();
        }

        public void Initialize()
        {
        }
        
        public override void SetFill()
        {
        }
        
        /// <summary>
        /// Any type other than "error", such as "ok", gets the tick image.
        /// </summary>
        public void Set(string type, string term)
        {
            string imageName = this.Game.Resources.SpriteSheetCommon.Unity_Image_V.Name;
            if ((type == "error"))
            {
                imageName = this.Game.Resources.SpriteSheetCommon.Unity_Image_X.Name;
            }
            this.mLayout.FillNotification(imageName, term);
        }
        
        /// <summary>
        /// OnClose is raised after the base close has started.
        /// </summary>
        public override void PopBack(float delay)
        {
            base.PopBack(delay);
            if ((this.OnClose != null))
            {
                this.OnClose();
            }
        }
        
        protected override void AddChildren()
        {
            base.AddChildren();
            this.ListPanel.AddChild(this.mLayout = new AppNotificationLayout(this.Game, string.Empty));
            this.ListPanel.AddChild(this.mButtons = new GUIDialogButtonLayout(this.Game, string.Empty));
            this.mButtons.SetOneButtonLayout();
            this.mButtons.ApproveButton.SetTextResources(this.Game.Resources.SimpleDialogBaseFont, UnityEngine.TextAnchor.MiddleCenter, this.Game.NativeTerms.mobileApps.ok);
            this.mButtons.ApproveButton.OnClick += delegate()
            {
                // OK closes the notice only when it is fully popped and not already closing, so
                // repeated clicks close it once.
                if (((this.IsPopped == true) 
                            && (this.IsPopping == false)))
                {
                    this.PopBack();
                }
            };
        }
        
        public override string GUIType
        {
            get
            {
                return "notificationDialog";
            }
        }
    }
}
