/*
 * Fills every public sprite field of the sheet when the sheet is constructed, so no field needs
 * its own setup. Reflection walks the public fields and gives each a fresh GameSpriteInfo whose
 * Name is that field's identifier. Adding a sprite means adding a field with the wanted name;
 * removing or renaming a field changes which names the sheet holds.
 */
using System.Reflection;

namespace AssemblyCSharp
{
	/// <summary>
	/// The common sprite sheet: one entry per sprite, each named as its field (as the scene sets them).
	/// </summary>
	public class AppSpriteSheetCommon
	{
		/// <summary>
		/// A field's identifier becomes the Name of its entry, so Unity_Btn_Put yields an entry
		/// named "Unity_Btn_Put"; renaming a field renames its sprite.
		/// </summary>
		public GameSpriteInfo Layout, Unity_Black_bg, Unity_Btm_BTN_Deposit, Unity_Btm_Off, Unity_Btm_On, Unity_Btm_UserPic;
		public GameSpriteInfo Unity_Btn_Call_arrow_big, Unity_Btn_Put, Unity_Btn_Put_arrow_big, Unity_Button_60sec;
		public GameSpriteInfo Unity_Button_60sec_Active, Unity_Button_60sec_Selected, Unity_Button_Assets, Unity_Button_Assets_Active;
		public GameSpriteInfo Unity_Button_Banking, Unity_Button_Banking_Active, Unity_Button_Binary, Unity_Button_Binary_Active;
		public GameSpriteInfo Unity_Button_Cancel, Unity_Button_Dropdown, Unity_Button_Exit, Unity_Button_Exit_Active;
		public GameSpriteInfo Unity_Button_Help, Unity_Button_LongT, Unity_Button_LongT_Active, Unity_Button_MyAccount;
		public GameSpriteInfo Unity_Button_MyAccount_Active, Unity_Button_Nextoption, Unity_Button_Pairs, Unity_Button_Pairs_Active;
		public GameSpriteInfo Unity_Button_Positions, Unity_Button_Positions_Active, Unity_Button_TAB_middle, Unity_Button_TAB_middle_Active;
		public GameSpriteInfo Unity_Button_TAB_top_bottom, Unity_Button_TAB_top_bottom_Active, Unity_Button_Trade;
		public GameSpriteInfo Unity_Button_Trade_Active, Unity_FAQ_Search, Unity_Field_Highlighted, Unity_Field_Regular;
		public GameSpriteInfo Unity_Green_AssetArrow, Unity_Grey_AssetArrow, Unity_Image_CVV, Unity_Image_CreditCard;
		public GameSpriteInfo Unity_Image_FieldBG, Unity_Image_IconPlus, Unity_Image_IconX, Unity_Image_IconX_Blue;
		public GameSpriteInfo Unity_Image_OpenAccount_Field, Unity_Image_OpenAccount_Field_error, Unity_Image_Popup_Hor_Sep;
		public GameSpriteInfo Unity_Image_Popup_Ver_Sep, Unity_Image_Refresh, Unity_Image_Transaction, Unity_Image_V;
		public GameSpriteInfo Unity_Image_X, Unity_Label_Call, Unity_Layout_Binary_Positon_Arrow_Down, Unity_Layout_Binary_Positon_Arrow_UP;
		public GameSpriteInfo Unity_List_Item_Position, Unity_Loader_Empty, Unity_Loader_Full, Unity_Loader_Gradient;
		public GameSpriteInfo Unity_Loader_Round, Unity_Loading_Round_small, Unity_Multiselect_Side_Bg, Unity_Multiselect_Top_Bg;
		public GameSpriteInfo Unity_News_Caption, Unity_Notification_icon, Unity_Open_account_Radio_Empty, Unity_Open_account_Radio_Full;
		public GameSpriteInfo Unity_Open_account_check_Full, Unity_Open_account_check_empty, Unity_PopupBIG_Top;
		public GameSpriteInfo Unity_PopupBIG_bottom, Unity_PopupBIG_middle, Unity_Popup_Shade, Unity_Popup_Top, Unity_Popup_bottom;
		public GameSpriteInfo Unity_Position_Tab, Unity_Position_Tab_Active, Unity_Position_Tab_Active_Middle, Unity_Position_Tab_Middle;
		public GameSpriteInfo Unity_Red_AssetArrow, Unity_Timer_Grey, Unity_Timer_Red, Unity_Traders_Choice_CALL;
		public GameSpriteInfo Unity_Traders_Choice_PUT, Unity_Traders_Choise_Graph, Unity_Traders_Choise_Graph_Green;
		public GameSpriteInfo Unity_Traders_Choise_Pointer;

		public AppSpriteSheetCommon()
		{
			// GetType() is the runtime type, so a subclass's public fields are filled too.
			// GetFields() with no binding flags returns only public fields, so a private field
			// stays null.
			foreach (FieldInfo field in GetType().GetFields())
			{
				// Each field gets its own new instance, so no two fields share an entry. A public
				// field of a type that cannot hold a GameSpriteInfo would make SetValue throw an
				// ArgumentException.
				field.SetValue(this, new GameSpriteInfo { Name = field.Name });
			}
		}
	}
}
