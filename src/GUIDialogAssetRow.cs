/*
 * Shows one asset row in a dialog as spans: a direction arrow, the asset name, a faded
 * rate-and-time text and a trailing image, under a caption and a separator. FillFromAsset either
 * writes a fixed rate or subscribes to a streaming asset whose updates rewrite the rate span. A
 * streaming source is started on fill, pumped on each Update and ended when the row is refilled.
 * mNow keeps the displayed time so that later updates reuse it.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIDialogAssetRow : GUILayoutPanel
    {
        private GUISpannableLabel mAssetInfo;
        private GUIImage mAssetImage;
        private GUILabel mAssetName;
        private GUILabel mAssetData;
        private GUILabel mCaption;
        private GUIImage mSepeartor;
        private GameStreamingAsset mStream;

        private DateTime mNow;

        public GUIDialogAssetRow(PrivotiaApplicationBase app, String name)
            : base(app, name, AppLayoutNames.Unity_PopUP_Table_Top)
        {
            // Span indices are used by SetItemValue: 0 is the arrow image, 1 the name, 2 the rate
            // and time text, and 3 an image span that is left empty.
            AddChild(mAssetInfo = new GUISpannableLabel(app, AppLayoutNames.Unity_Asset_Info));
            mAssetInfo.Align = TextAnchor.MiddleCenter;
            mAssetInfo.AddImageSpan(null);
            mAssetInfo.AddStringSpan(string.Empty, app.Resources.AssetRowFont);
            mAssetInfo.AddStringSpan(string.Empty, app.Resources.AssetRowFadeFont);
            mAssetInfo.AddImageSpan(null);
            AddChild(mCaption = new GUILabel(app, AppLayoutNames.Unity_Label_Caption, string.Empty, app.Resources.AssetRowCaptionFont));
            AddChild(mSepeartor = new GUIImage(app, AppLayoutNames.Unity_Image_Popup_Hor_Sep, app.Resources.SpriteSheetCommon.Unity_Image_Popup_Hor_Sep.Name));
            mSepeartor.OverrideMatcher = new GameSeperatorMatcher();
            mSepeartor.CutImageHorizontal = true;
            mCaption.SetResourceText(app.NativeTerms.mobileApps.asset);
        }

        /// <summary>
        /// Any stream from an earlier fill is detached and ended first, so a fixed-rate fill stops
        /// live updates. A null asset leaves the previous texts on screen. For example, rate 1.2345
        /// with direction "call" shows an up arrow and " &gt; 1.2345 " followed by the formatted
        /// time.
        /// </summary>
        public void FillFromAsset(AppPlatformAssetData asset, decimal rate, DateTime now, String direction)
        {
            if (mStream != null)
            {
                mStream.AssetUpdated -= assetUpdate;
                mStream.OnEnd();
                mStream = null;
            }

            if (asset == null)
            {
                return;
            }
            mAssetInfo.SetItemValue(1, asset.name);
            string dateTimeTemp = Game.Model.Time.FormatDateTime(now, Game.Config.ConfirmationDialogTimeFormat);
            mAssetInfo.SetItemValue(2, " > " + rate.ToString() + " " + dateTimeTemp);

            // Only the exact string "call" selects the up arrow; any other value, including null,
            // selects the down arrow.
            if (direction == "call")
            {
                mAssetInfo.SetItemValue(0, Game.Resources.SpriteSheetCommon.Unity_Layout_Binary_Positon_Arrow_UP.Name);
            }
            else
            {
                mAssetInfo.SetItemValue(0, Game.Resources.SpriteSheetCommon.Unity_Layout_Binary_Positon_Arrow_Down.Name);
            }

            mNow = now;

        }

        /// <summary>
        /// Takes over rate: it is subscribed, given a null history and started, and is ended by the
        /// next fill. A null asset or rate returns right after the old stream is dropped, leaving
        /// mStream null.
        /// </summary>
        public void FillFromAsset(AppPlatformAssetData asset, GameStreamingAsset rate, DateTime now, String direction)
        {

            if (mStream != null)
            {
                mStream.AssetUpdated -= assetUpdate;
                mStream.OnEnd();
                mStream = null;
            }

            if (asset == null)
            {
                return;
            }

            if (rate == null)
            {
                return;
            }

            mStream = rate;
            mStream.AssetUpdated += assetUpdate;
            rate.ApplyHistory(null);
            rate.OnStart();

            mAssetInfo.SetItemValue(1, asset.name);
            string dateTimeTemp = Game.Model.Time.FormatDateTime(now, Game.Config.ConfirmationDialogTimeFormat);
            mAssetInfo.SetItemValue(2, " > " + rate.CurrentRate.ToString() + " " + dateTimeTemp);

            if (direction == "call")
            {
                mAssetInfo.SetItemValue(0, Game.Resources.SpriteSheetCommon.Unity_Layout_Binary_Positon_Arrow_UP.Name);
            }
            else
            {
                mAssetInfo.SetItemValue(0, Game.Resources.SpriteSheetCommon.Unity_Layout_Binary_Positon_Arrow_Down.Name);
            }

            mNow = now;
        }

        /// <summary>
        /// Rewrites only span 2 with the new rate, keeping the time captured at fill.
        /// </summary>
        private void assetUpdate(object sender, GameAssetData.AssetChangeEventArgs args)
        {
            string dateTimeTemp = Game.Model.Time.FormatDateTime(mNow, Game.Config.ConfirmationDialogTimeFormat);
            mAssetInfo.SetItemValue(2, " > " + args.Rate.ToString() + " " + dateTimeTemp);
        }

        /// <summary>
        /// Pumps the active stream every update; with no stream the row does nothing beyond the
        /// base update.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            if (mStream != null)
            {
                mStream.Update();
            }
        }
    }
}
