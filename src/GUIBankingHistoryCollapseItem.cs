/*
 * An expandable banking-history row that fetches and shows a transaction receipt the first time it
 * is opened. The constructor builds an icon, a caption and three horizontal, proportional rows,
 * and spreads twelve hidden label pairs across those rows. Opening the row sends a receipt request
 * for the parent row's transaction. ReciptDone accepts only the reply to the latest request and
 * passes its JSON to FillReciptFromJson, which shows one label per field. A failed request clears
 * mLoaded, so the next open asks again. Closing the row plays the pop-back animation and returns
 * its length.
 */
using LitJson;
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIBankingHistoryCollapseItem : GUIDataListCollapseItemBase, IScrollListItem
    {
        private GUIImage mIcon;
        private GUILabel mTransactionDetails;
        private GUIAlignedLabel[] mLabels;
        private GUIListPanel mListA;
        private GUIListPanel mListB;
        private GUIListPanel mListC;
        /// <summary>
        /// Set as soon as a request is sent, so repeated opens do not send duplicate requests;
        /// cleared again only when the reply carries errors.
        /// </summary>
        private bool mLoaded;
        /// <summary>
        /// The request still awaited; replies carrying any other object are ignored.
        /// </summary>
        private AppTransactionReciptData mData;

        public GUIBankingHistoryCollapseItem(PrivotiaApplicationBase app) :
            base(app, AppLayoutNames.Unity_Container_Transaction_Details_Bankong_History, AppLayoutNames.Unity_Container_Transaction_Details_Bankong_History, app.Resources.SpriteSheetCommon.Unity_List_Item_Position.Name, true, true)
        {
            AddChild(mIcon = new GUIImage(app, AppLayoutNames.Unity_Image_Transaction, app.Resources.SpriteSheetCommon.Unity_Image_Transaction.Name));
            AddChild(mTransactionDetails = new GUILabel(app, AppLayoutNames.Unity_Label_Caption, string.Empty, app.Resources.BankingHistoryCaption));

            AddChild(mListA = new GUIListPanel(app, AppLayoutNames.Unity_Container_Transaction_Row1));
            AddChild(mListB = new GUIListPanel(app, AppLayoutNames.Unity_Container_Transaction_Row2));
            AddChild(mListC = new GUIListPanel(app, AppLayoutNames.Unity_Container_Transaction_Row3));
            // Each list is one row of the details: its labels side by side, sharing its width.
            mListA.Horizontal = mListB.Horizontal = mListC.Horizontal = true;
            mListA.Proportional = mListB.Proportional = mListC.Proportional = true;

            mTransactionDetails.SetResourceText(app.NativeTerms.downloadApp.BankingHistoryTransactionDetails);

            // Twelve label pairs are created up front and stay hidden until receipt fields fill
            // them.
            mLabels = new GUIAlignedLabel[12];
            for (int i=0; i < 12; i++)
            {
                mLabels[i] = new GUIAlignedLabel(app, string.Empty, string.Empty, AppLayoutNames.Unity_Layout_Details_Row_Bankong_History);
                mLabels[i].mSeprator.Visible = false;
                mLabels[i].Visible = false;
                // Indexes 0, 2, 4, 6 go to row A and 1, 3, 5, 7 to row B, so consecutive receipt
                // fields alternate between the first two rows; indexes 8 to 11 fill row C in
                // order.
                if (i < 8)
                {
                    if (i % 2 == 0)
                    {
                        mListA.AddChild(mLabels[i]);
                    }
                    else
                    {
                        mListB.AddChild(mLabels[i]);
                    }
                }
                else
                {
                    mListC.AddChild(mLabels[i]);
                }
            }

            SetGuiToAnimateList();
        }
        
        public override float CollapseStart(bool open)
        {
            // Opening returns 0, so it starts with no delay; the receipt is shown later through
            // DataAvailable once the reply arrives.
            if (open)
            {
                Parent.UpdateBgColor(true);

                if (!mLoaded)
                {
                    mLoaded = true;
                    if (Parent != null)
                    {
                        EnterLoadingMode(true);
                        Background.Visible = true;

						// The transaction id and type are read from the parent row, which is cast
						// to GUIBankingHistoryListItem.
						mData = new AppTransactionReciptData(((GUIBankingHistoryListItem)Parent).BankingHistoryItem.transactionId, ((GUIBankingHistoryListItem)Parent).BankingHistoryItem.type);
						Game.Model.BankingModel.RequestRecipt(mData, ReciptDone);
                    }
                }
                return 0;
            }
            else
            {
                Parent.UpdateBgColor(false);
                mLoadingAnim.Visible = false;
                // Unless the item has already reached its end position, it leaves data mode and
                // plays the pop-back animation; the animation's time is returned as the duration
                // of the collapse.
                if (!CollapsePositionEnd)
                {
                    mIsDataMode = false;
                    AnimateGui(Game.Resources.GraphApear.PopBackAnimation);
                    return Game.Resources.GraphApear.PopBackAnimation.Interpolator.Time;
                }
                else
                {
                    return 0; 
                }
            }
        }

        /// <summary>
        /// Left empty, so this item makes no graph request of its own.
        /// </summary>
        protected override void InnerGraphRequest() { }

        public override void CollapseEnd(bool open)
        {
            base.CollapseEnd(open);
        }

		private void ReciptDone(AppTransactionReciptData data)
		{
			GameLogger.DebugLog("reciptDone");
			// A reply to an older request (mData has since been replaced or cleared) is dropped.
			if (data != mData)
			{
				return;
			}
			if (mData.Errors != null)
			{
				GameLogger.DebugLog("recipt error", mData.Errors);
				// Clearing the flag lets the next CollapseStart(true) send the request again.
				mLoaded = false;

			}
			else if (mData.Recipt != null)
			{
				FillReciptFromJson(mData.Recipt);
                DataAvailable();
			}
			else
			{
				GameLogger.DebugLog("recipt null");
			}
		}

		private void FillReciptFromJson(JsonData data)
		{
            // Clearing mData here makes ReciptDone ignore any later callback that still carries
            // this request object.
            mData = null;
            for (int i = 0; i < mLabels.Length; i++)
            {
                mLabels[i].Visible = false;     
            }
			// Fields fill labels in the JSON's key order. Past the twelfth field, mLabels[i]
			// throws, the empty catch swallows the exception, and at most twelve fields are shown.
			// Null values show as empty text.
			try
			{
				
				int i = 0;
				foreach (var field in data.AsDictionary())
				{
					var key = field.Key;
					var value = field.Value;
					mLabels[i].mLabel.SetResourceText(key);
					mLabels[i].InnerComponent.SetResourceText(value == null ? string.Empty : value.ToString());

					mLabels[i].Visible = true;
					i++;
                }

			} catch (Exception) {}
		}
    }
}
