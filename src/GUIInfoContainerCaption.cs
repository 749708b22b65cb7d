/*
 * Caption bar for info sections, with a news-caption background and a single label, aligned
 * middle-left, in the given font.
 */
namespace AssemblyCSharp
{
	public class GUIInfoContainerCaption : GUIBackgroundLayoutPanel
	{
		public GUILabel Label{private set;get;}
		
		public GUIInfoContainerCaption (PrivotiaApplicationBase app, string name, GameFontInfo labelFont)
			: base(app, name, AppLayoutNames.Unity_Faq_Caption, app.Resources.SpriteSheetCommon.Unity_News_Caption.Name, true, true)
		{
			AddChild(Label = new GUILabel(app, AppLayoutNames.Unity_FAQ_Caption_Label, string.Empty, labelFont));
			Label.Alignment = UnityEngine.TextAnchor.MiddleLeft;
		}
	}
}
