/*
 * Gender picker with a caption and two radio items, male with id 0 and female with id 1, that act
 * as one exclusive group. The constructor selects male by default. A click on either button goes
 * through RadioSelect, which uses the button's Id as the list index, so each id must equal its
 * item's position in mRadioList. GetStatusForSubmit turns the checked state into 0 for male or 1
 * for female.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class GUIGenderSelectLayout : GUILayoutPanel
	{
		GUILabel mCaption;
		List<GUIGenderRadioItem> mRadioList;
		int mListIndex;
		
		public GUIGenderSelectLayout(PrivotiaApplicationBase app) : base(app, AppLayoutNames.Unity_Radio_layout)
		{
			
			AddChild(mCaption = new GUILabel(app, AppLayoutNames.Unity_Label_Gender_field, app.NativeTerms.downloadApp.Gender, app.Resources.CreateAccountDialogTextFieldFont));
			mCaption.SetResourceText(app.NativeTerms.downloadApp.Gender);
			
			mRadioList = new List<GUIGenderRadioItem>();
			mRadioList.Add(new GUIGenderRadioItem(app, AppLayoutNames.Unity_Radio_BTN, string.Empty, 0));
			mRadioList[0].Label.SetResourceText(app.NativeTerms.downloadApp.Male);
			
			mRadioList.Add(new GUIGenderRadioItem(app, AppLayoutNames.Unity_Radio_BTN2, string.Empty, 1));
			mRadioList[1].Label.SetResourceText(app.NativeTerms.downloadApp.Female);
			
			foreach(GUIGenderRadioItem item in mRadioList)
			{
				AddChild(item);
				item.Radio.OnClickWithArgs += RadioSelect;
			}
			// Male is checked from the start, so a submit without any click returns 0.
			RadioSelectByIndex(0);
		}
		
		private void RadioSelectByIndex(int index)
		{
			// Unchecks every other item and then checks the chosen one, keeping exactly one
			// checked.
			for(int i =0; i<mRadioList.Count; i++)
			{
				if(i != index)
					mRadioList[i].SetCheck(false);
			}
			mRadioList[index].SetCheck(true);
		}
		
		//called from radio OnClick
		private void RadioSelect(object sender, EventArgs e)
		{
			// The sender's Id is used as an index into mRadioList; ids 0 and 1 match the order in
			// which the items were added.
			RadioSelectByIndex(((GUIRadioButton)sender).Id);
		}
		
		public int GetStatusForSubmit()
		{
			// Only the first item is checked; any other state, including none checked, is reported
			// as 1.
			return mRadioList[0].Radio.IsChecked() ? 0 : 1;
		}
	}
}
