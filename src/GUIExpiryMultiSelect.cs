/*
 * Expiry-time picker for sixty-second options: a prompt label, a multi-select of up to five time
 * buttons, and a background image sized to the buttons. RefreshData rebuilds the buttons from the
 * connection settings, sorts them by numeric id and selects one. Any failure clears the choices
 * and hides the background. OnLayout and RefreshData both call DoBackPosition, so the background
 * follows the buttons' bounds.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIExpiryMultiSelect : GUILayoutPanel
    {
        private GUILabel mLabel;
        private IGUIMultiSelectItem[] mItems;
        private GUIImage mBackround;

        public GUIExpiryMultiSelect(PrivotiaApplicationBase app,string name): base(app, name,AppLayoutNames.Unity_Layout_Multiselect_60Sec)
        {
            AddChild(mBackround = new GUIImage(app, "Fill",Game.Resources.SpriteSheetCommon.Unity_Image_FieldBG.Name));
            AddChild(mLabel = new GUILabel(app, AppLayoutNames.Unity_Label_Prompt, string.Empty, app.Resources.ExpiryMultiSelectFont));
            // Starts with no items; RefreshData fills them.
            AddChild(TimeMultiSelect = new GUIMultiSelect(app, AppLayoutNames.Unity_Multiselect_60Sec, mItems = new IGUIMultiSelectItem[] {}));

            mBackround.HorizontalStretch = true;
            mLabel.Alignment = TextAnchor.MiddleLeft;
            mLabel.SetResourceText(app.NativeTerms.downloadApp.sixtySecondsExpiry);
        }

        public GUIMultiSelect TimeMultiSelect { get; private set; }

        public override void  OnLayout(Rect newPosition)
        {
            base.OnLayout(newPosition);

            DoBackPosition();
        }
	
        private void DoBackPosition()
        {
            Rect multiselectBounds = TimeMultiSelect.BoundComponents();
            // The background spans the buttons' bounds widened by an adjusted 10 units on each
            // side; top and bottom are unchanged.
            float padAmount = Game.ResourceManager.AdjustDimention(10);

            multiselectBounds.xMin -= padAmount;
            multiselectBounds.xMax += padAmount;
		
            mBackround.Position = multiselectBounds;
        }

        public override void RefreshData()
        {
            base.RefreshData();

            AppPlatformSettings opSettings = Game.Model.Connection.Settings;
            try {
            	LitJson.JsonData optionArray = opSettings.sixtySecondsExpiryTime;
                int maxOptions = optionArray.Count;
                // At most five options are shown; seven entries in the settings give five buttons,
                // the first five in settings order.
                maxOptions = Mathf.Min(5, maxOptions);
                mItems = new IGUIMultiSelectItem[maxOptions];
                string smallestOption = null;
                for (int i = 0; i < maxOptions; i++)
                {
                    // Each option string is both the item id and its label; an entry that does not
                    // cast to string throws and ends in the catch.
                    string option = (string)optionArray[i];
                    ButtonMultiSelectItem item = new ButtonMultiSelectItem(option, null, Game.Resources.SpriteSheetCommon.Unity_Button_60sec_Selected.Name,option,Game.Resources.PlatformMultiselectFont);
                    // Only the first option read, before sorting, is kept. Example: settings
                    // ["60","30","120"] sort to 30, 60, 120, and "60" is selected.
                    if(smallestOption == null)
                    {
                        smallestOption = option;
                    }
                    item.HorizontalStretch = true;
                    item.Alignment = TextAnchor.MiddleCenter;
                    mItems[i] = item;
                }
                DoBackPosition();
                BubbleSortItems(mItems);
                TimeMultiSelect.ResetItems(mItems);
                if(smallestOption != null)
                {
                    TimeMultiSelect.SelectAndInvoke(smallestOption);
                }
                mBackround.Visible = true;
            }
            catch (System.Exception e)
            {
                // On error the list is emptied and the background hidden, leaving no selection.
                GameLogger.ErrorLog("expiry times error " + e.ToString());
                TimeMultiSelect.ResetItems(mItems =  new IGUIMultiSelectItem[] {});
                mBackround.Visible = false;
            }
        }

        private void BubbleSortItems(IGUIMultiSelectItem[] arrayToSort)
        {
            // Each pass walks from the end toward i and swaps neighbours whose ids are out of
            // order, so the smallest remaining id moves to position i. Ids must parse as integers,
            // or int.Parse throws.
            int max_i = arrayToSort.Length - 1;
            for (int i = 0; i < max_i; i++)
            {
                for (int j = max_i; j > i; j--)
                {
                    if (int.Parse(arrayToSort[j - 1].Id).CompareTo(int.Parse(arrayToSort[j].Id)) > 0)
                    {
                        IGUIMultiSelectItem temp = arrayToSort[j - 1];
                        arrayToSort[j - 1] = arrayToSort[j];
                        arrayToSort[j] = temp;
                    }
                }
            }
        }
    }
}
