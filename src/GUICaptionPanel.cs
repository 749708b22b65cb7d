namespace AssemblyCSharp
{
	/// <summary>
	/// A page with a caption label (the layout's Unity_Label_Caption element) showing a term.
	/// </summary>
	public class GUICaptionPanel : GUIBackgroundLayoutPanel
	{
		protected GUILabel mCaption;

		public GUICaptionPanel(PrivotiaApplicationBase app, string name, string layoutName, string captionTerm)
			: base(app, name, layoutName, null)
		{
			AddChild(mCaption = new GUILabel(app, AppLayoutNames.Unity_Label_Caption, string.Empty, app.Resources.FormCaptionFont));
			mCaption.SetResourceText(captionTerm);
			mCaption.Alignment = UnityEngine.TextAnchor.MiddleLeft;
		}
	}
}
