/*
 * Keeps per-slot state for one trading platform panel: three arrays hold each slot's asset,
 * streaming asset and graph request, all sized by maxAssets and sharing the same index. Initialize
 * subscribes to the asset selection model, but selections take effect only between Enter and Exit,
 * while IsPlatformActive is true. An accepted selection is stored in the slot named by its
 * SelectionId, and then OnAssetSelected and OnAssetChanged run in that order. AddStreamingAsset
 * swaps a slot's streaming asset, ending the old one before starting the new one, and Update
 * drives every non-null streaming asset each frame. Exit clears every slot and sets the override
 * flag, so the next selection is applied in full.
 */
using System.Collections.Generic;

using UnityEngine;

namespace AssemblyCSharp
{
    public abstract class GUIAbstractPlatformContainer : GUILayoutPanel, IMVCItem
    {
        /// <summary>
        /// Slot i of mAssets, mStreamingAssets and mRequests describes the same position; each
        /// array has MaxAllowedAssets entries, so any index outside 0 to MaxAllowedAssets-1 throws.
        /// </summary>
        private AppPlatformAssetData[] mAssets;
        private GameStreamingAsset[] mStreamingAssets;
        private AppGraphDataRequest[] mRequests;
        /// <summary>
        /// Id of the last applied asset; null means nothing is applied yet or the selection was
        /// cleared.
        /// </summary>
        private int? mCurrentAssetSelection;
        /// <summary>
        /// When true, the next selection is applied even if that same asset data already sits in
        /// its slot; Exit and ShutDown set it, and an applied selection clears it.
        /// </summary>
        private bool mOverrideAsset;

        public abstract string PlatfromName { get; }

        protected abstract void OnAssetSelected(int index, AppPlatformAssetData asset);
        protected abstract void OnAssetChanged(int index);
        protected abstract void OnStreamingAssetChanged(int index);
        protected abstract void OnEnter();
        protected abstract void OnExit();

        public abstract void TurnOn();

        public GUIAbstractPlatformContainer(PrivotiaApplicationBase app, string name, string layoutName, int maxAssets)
            : base(app, name, layoutName)
        {
            IsPlatformActive = false;
            MaxAllowedAssets = maxAssets;
            mAssets = new AppPlatformAssetData[MaxAllowedAssets];
            mStreamingAssets = new GameStreamingAsset[MaxAllowedAssets];
            mRequests = new AppGraphDataRequest[MaxAllowedAssets];
        }

        public bool IsPlatformActive { get; private set; }

        public void Initialize()
        {
            // Each call adds another handler, so calling Initialize twice would run SelectAsset
            // twice per change.
            Game.Model.AssetSelectionModel.AssetSelectionChanged += SelectAsset;
        }

        protected override void Update()
        {
            base.Update();
            foreach (GameStreamingAsset streaming in mStreamingAssets)
            {
                if (streaming != null)
                {
                    streaming.Update();
                }
            }
        }

        public int MaxAllowedAssets { get; private set; }

        /// <summary>
        /// A null asset just empties the slot; OnStreamingAssetChanged is raised in every case,
        /// including when the slot is cleared.
        /// </summary>
        protected void AddStreamingAsset(int index, GameStreamingAsset asset)
        {
            if (mStreamingAssets[index] != null)
            {
                // The old streaming asset is ended before the new one is stored, so two never run
                // for the same slot.
                mStreamingAssets[index].OnEnd();
                mStreamingAssets[index] = null;
                
            }
            this.mStreamingAssets[index] = asset;
            if (asset != null)
            {
                mStreamingAssets[index].OnStart();
                mStreamingAssets[index].ApplyHistory(null);
            }
            OnStreamingAssetChanged(index);
        }

        public virtual void SelectNone( )
        {
            this.mCurrentAssetSelection = null;
        }

        /// <summary>
        /// Example: the current selection is 5 and an item with id 5 arrives, so nothing happens;
        /// with id 7 whose data object is already in that slot, no override pending and a selection
        /// present, it also returns; otherwise slot and id are updated and both hooks fire.
        /// </summary>
        private void SelectAsset(AssetSelectionModelItemData asset)
        {
            // While the platform is not entered, every selection, including a cleared one, is
            // ignored.
            if (!IsPlatformActive) return;
            GameLogger.DebugLog(PlatfromName + "asset selection");
            if (asset == null) {
                mCurrentAssetSelection = null;
                // SelectNone is virtual, so subclasses also get notice of a cleared selection.
                SelectNone();
                return;
            }

            // A SelectionId that is not a boxed int, null among them, is dropped without any
            // change.
            if (asset.SelectionId is int )
            {
                int index = (int)asset.SelectionId;
                    if (mCurrentAssetSelection == null ||
                        mCurrentAssetSelection != asset.Data.id) {
                        GameLogger.DebugLog(PlatfromName,"asset selection pass");
                        // The early return needs all three conditions; after Exit the selection id
                        // is null and the override flag is set, so the same asset is applied
                        // again.
                        if (mAssets[index] == asset.Data && !mOverrideAsset && mCurrentAssetSelection != null ) {
                            return;
                        }
                        mOverrideAsset = false;
                        GameLogger.DebugLog(PlatfromName + "asset selection enter");
                        this.mAssets[index] = asset.Data;
                        mCurrentAssetSelection = asset.Data.id;
                        OnAssetSelected(index, asset.Data);
                        OnAssetChanged(index);
                    }
            }
        }

        public GameStreamingAsset GetStreamingAsset(int index)
        {
            return mStreamingAssets[index];
        }

        public AppPlatformAssetData GetAsset(int index)
        {
            return mAssets[index];
        }

        public void SetGraphDataRequest(int index, AppGraphDataRequest data)
        {
            mRequests[index] = data;
        }

        public AppGraphDataRequest GetGraphDataRequest(int index)
        {
            return mRequests[index];
        }

        public void Enter()
        {
            IsPlatformActive = true;
            OnEnter();
        }

        public void Exit()
        {
            // Every slot is cleared, and each streaming asset is ended before its reference is
            // dropped.
            for (int index = 0; index < MaxAllowedAssets; ++index)
            {
                mAssets[index] = null;
                mRequests[index] = null;
                
                if (mStreamingAssets[index] != null)
                {
                    mStreamingAssets[index].OnEnd();                    
                }
                mStreamingAssets[index] = null;
            }
            OnExit();
            this.mCurrentAssetSelection = null;
            IsPlatformActive = false;
            // Forces the first selection after the next Enter to be applied even if it matches the
            // stored asset.
            mOverrideAsset = true;
        }

        /// <summary>
        /// Unlike Exit, this keeps the slots and streaming assets; it only forgets the current
        /// selection and forces the next one through.
        /// </summary>
        public virtual void ShutDown()
        {
            mCurrentAssetSelection = null;
            mOverrideAsset = true;
        }
    }
}
