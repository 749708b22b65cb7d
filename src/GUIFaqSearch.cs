/*
 * Search bar for the FAQ screen, made of a horizontally stretched background image with a white
 * combobox on top for text input.
 */
namespace AssemblyCSharp
{
	public class GUIFaqSearch : GUILayoutPanel
	{
		GUIImage mBgImage;
		public GUICombobox InputCombo{private set; get;}
		
		public GUIFaqSearch(PrivotiaApplicationBase app) : base(app, AppLayoutNames.Unity_FAQ_Search)
		{
			AddChild(mBgImage = new GUIImage(app, AppLayoutNames.Unity_Layout, app.Resources.SpriteSheetCommon.Unity_FAQ_Search.Name));
			mBgImage.HorizontalStretch = true;
			
			AddChild(InputCombo = GUICombobox.CreateDefaultWhite(app, AppLayoutNames.Unity_Caption_Text));
		}
	}
}
