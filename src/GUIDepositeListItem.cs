using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Header row of a deposit method in the deposit list (the credit card): its icon and caption,
	/// and a mark that shows whether the method's form below is open (X) or closed (+).
	/// </summary>
	public class GUIDepositeListItem : GUILayoutPanel
	{
		private GUIImage mBackground;
		private GUIImage mIcon;
		private GUILabel mCaption;
		private GUIImage mState;

		public GUIDepositeListItem(PrivotiaApplicationBase app, string name) : base(app, name, AppLayoutNames.Unity_Layout_Input_Row)
		{
			AddChild(mBackground = new GUIImage(app, AppLayoutNames.Unity_Image_Field_Popup, app.Resources.SpriteSheetCommon.Unity_List_Item_Position.Name));
			mBackground.HorizontalStretch = true;
			mBackground.VerticalStretch = true;
			AddChild(mIcon = new GUIImage(app, AppLayoutNames.Unity_Image_Icon, null));
			AddChild(mCaption = new GUILabel(app, AppLayoutNames.Unity_Label_Caption, string.Empty, app.Resources.DepositFundsItemCaptionFont));
			mCaption.Alignment = TextAnchor.MiddleLeft;
			AddChild(mState = new GUIImage(app, AppLayoutNames.Unity_Image_IconX, null));
			SetClose();
		}

		/// <summary>
		/// Sets the caption (a term key) and the icon drawable.
		/// </summary>
		public void FillItem(string caption, string iconDrawable)
		{
			mCaption.SetResourceText(caption);
			mIcon.DrawableName = iconDrawable;
		}

		public void SetOpen()
		{
			mState.DrawableName = Game.Resources.SpriteSheetCommon.Unity_Image_IconX.Name;
		}

		public void SetClose()
		{
			mState.DrawableName = Game.Resources.SpriteSheetCommon.Unity_Image_IconPlus.Name;
		}

		public void SetFontInfo(GameFontInfo font)
		{
			mCaption.SetFontInfo(font);
		}
	}
}
