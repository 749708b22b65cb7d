/*
 * A binary platform variant that puts two price marks on its graph: one for the priced stream that
 * the base container already uses, and one for a separate unpriced stream that it requests itself
 * for the same asset. Both marks are rebuilt whenever the graph reports new data or a dropped
 * asset. The unpriced stream is started during that rebuild, updated every frame, and ended on
 * exit, on asset change, or when it is replaced. The top view is switched to the long-term font.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIContainerLongTerm : GUIContainerPlatformBinary
    {
        private GUIContainerGraph mGraph;
        private GUIRateLabel mUnpricedMark;
        private GUIRateLabel mPricedMark;
        private GameStreamingAsset mUnpricedStream;
        private GameStreamingAsset mPricedStream;


        public GUIContainerLongTerm(PrivotiaApplicationBase app, string name, AppBinaryGame game) : base(app, name, game)
        {
            // The grey label belongs to the unpriced mark and the coloured label to the priced
            // mark.
            mUnpricedMark = CreateLabel(true);
            mPricedMark = CreateLabel(false);

            mGraph = ((GUIBinaryPlatformGraphView)GraphView).Graph;
            mGraph.GraphDataAvailable += AddMarks;
            mGraph.OnAssetDroped += AddMarks;
            // The graph's own mark is turned off because AddMarks supplies both marks itself.
            mGraph.AddMark = false;
        }

        private GUIRateLabel CreateLabel(bool isGrey)
        {
            GUIRateLabel mark;
            if (!isGrey)
            {
                // The priced mark uses the normal pip font and gets a mirrored background, while
                // the unpriced mark uses the unpriced pip font without mirroring.
                mark = new GUIRateLabel(Game, String.Empty, String.Empty, Game.Resources.GraphPipFont.FontName,
                    Game.Resources.GraphPipFont.BigSize, Game.Resources.GraphPipFont.color,
                    Game.Resources.GraphPipFont.Size);
                mark.MirrorBackground = true;
            }
            else
                mark = new GUIRateLabel(Game, String.Empty, String.Empty, Game.Resources.GraphUnpricedPipFont.FontName,
                    Game.Resources.GraphUnpricedPipFont.BigSize, Game.Resources.GraphUnpricedPipFont.color,
                    Game.Resources.GraphUnpricedPipFont.Size);

            mark.WordWrap = false;
            if (!isGrey)
            {
                mark.CurrencyBackgroundDrawableUp = Game.Resources.SpriteSheetCommon.Unity_Green_AssetArrow.Name;
                mark.CurrencyBackgroundDrawableDown = Game.Resources.SpriteSheetCommon.Unity_Red_AssetArrow.Name;
                mark.CurrencyBackgroundDrawableGrey = Game.Resources.SpriteSheetCommon.Unity_Grey_AssetArrow.Name;
            }
            else
            {
                // All three directions get the grey arrow, so the unpriced mark shows the same
                // background whether the price moves up or down.
                mark.CurrencyBackgroundDrawableUp = Game.Resources.SpriteSheetCommon.Unity_Grey_AssetArrow.Name;
                mark.CurrencyBackgroundDrawableDown = Game.Resources.SpriteSheetCommon.Unity_Grey_AssetArrow.Name;
                mark.CurrencyBackgroundDrawableGrey = Game.Resources.SpriteSheetCommon.Unity_Grey_AssetArrow.Name;
            }

            return mark;
        }

        public override string PlatfromName
        {
            get
            {
                return "longTerm";
            }
        }

        protected override GUIAbstractPlatformTopView CreateTopView()
        {
            var result = base.CreateTopView();
            // The cast gives null when the base returns a different top-view type, and in that
            // case no long-term styling is applied.
            var binaryTopView = result as GUIPlatformBinaryTopView;
            if (binaryTopView != null)
                binaryTopView.MakeLongTerm();

            return result;
        }

        protected override void OnExit()
        {
            base.OnExit();

            if (mUnpricedStream != null)
                mUnpricedStream.OnEnd();
        }

        protected override void OnStreamingAssetChanged(int index)
        {
            // The unpriced stream is ended before the base switches to another asset, and a new
            // one is requested the next time AddMarks runs.
            if (mUnpricedStream != null)
                mUnpricedStream.OnEnd();

            base.OnStreamingAssetChanged(index);
        }

        protected override void Update()
        {
            base.Update();

            if (mUnpricedStream != null)
                mUnpricedStream.Update();
        }

        private void AddMarks()
        {
            // Marks are rebuilt from scratch on each call, so repeated graph events leave only the
            // current priced and unpriced marks in the list.
            foreach (var mark in mGraph.GraphView.Marks)
            {
                mark.Unhook();
            }

            mGraph.GraphView.Marks.Clear();

            mPricedMark.Visible = true;
            mUnpricedMark.Visible = true;

            var asset = GetAsset(0);
            var stream = GetStreamingAsset(0);

            // A default of 3 tail digits is used when there is no asset or the asset has no value,
            // and both marks get the same count.
            int tailDigits = 3;
            if (asset != null && asset.tailDigits != null)
                tailDigits = asset.tailDigits.Value;

            mPricedMark.TailDigits = tailDigits;
            // The priced mark is built on the base container's streaming asset at index 0 and is
            // added even when there is no asset data.
            var markPriced = new GUIGraphView.GraphMark(stream, 0, mPricedMark, 0.5f, true, Color.white);
            mGraph.GraphView.Marks.Add(markPriced);
            mPricedStream = stream;

            if (asset != null)
            {
                var requester = new AppGraphDataRequest(PlatfromName, asset, null, null, null);
                var unpricedStream = Game.Model.GraphDataModel.RequestStreamingGraphData(requester);

                // The stream of an earlier call is ended before it is replaced.
                if (mUnpricedStream != null)
                    mUnpricedStream.OnEnd();
                mUnpricedStream = unpricedStream;
                mUnpricedMark.TailDigits = tailDigits;
                // The new stream is started and ApplyHistory is called with null before the mark
                // that reads it is created.
                unpricedStream.OnStart();
                unpricedStream.ApplyHistory(null);
                var markUnpriced = new GUIGraphView.GraphMark(unpricedStream, 0, mUnpricedMark, 1f, false, Color.black);
                mGraph.GraphView.Marks.Add(markUnpriced);
                // The priced mark follows the unpriced one only when an asset exists; without an
                // asset only the priced mark is on the graph.
                markPriced.FollowMark = markUnpriced;
            }
        }
    }
}
