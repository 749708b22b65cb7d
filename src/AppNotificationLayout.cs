/*
 * Notification block with an icon image and a word-wrapped label; FillNotification sets the icon
 * sprite and fills the label from a resource term, while SetText puts a literal string into the
 * label.
 */
namespace AssemblyCSharp
{
	public class AppNotificationLayout : GUILayoutPanel
	{
		private GUIImage mIcon;
		private GUILabel mLabel;

		public AppNotificationLayout (PrivotiaApplicationBase app,string name) : base(app,name,AppLayoutNames.Unity_Image_Notification)
		{            
			AddChild(mIcon = new GUIImage(app, AppLayoutNames.Unity_Image_Icon, null,true));
			AddChild(mLabel = new GUILabel(app, AppLayoutNames.Unity_Label_Data, string.Empty,app.Resources.AppNotificationLayoutFont));
			mLabel.WordWrap = true;
		}

		public void FillNotification(string drawable,string term)
		{
			mIcon.DrawableName = drawable;
			mLabel.SetResourceText(term);
		}

		public void SetText(string text)
		{
			mLabel.Text = text;
		}

	}
}
