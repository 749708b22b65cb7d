/*
 * Adds option choice to the platform container: picking an option for a slot builds a graph data
 * request from that slot's asset, asks the graph data model for streaming data and installs the
 * result as the slot's streaming asset. The enter and exit hooks do nothing.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public abstract class GUIAbstractPlatformOptionContainer : GUIAbstractPlatformContainer
    {
        protected override void OnEnter()
        {
           
        }

        protected override void OnExit()
        {
            
        }

        protected abstract void OnOptionSelected(int index, AppPlatformOptionBase option);

        public GUIAbstractPlatformOptionContainer(PrivotiaApplicationBase app, string name, string layoutName, int maxAssets)
            : base(app, name, layoutName, maxAssets)
        {
        }

        /// <summary>
        /// Returns early, with no change, when the slot has no asset or the asset has no id; a null
        /// option clears the slot's request and streaming asset before OnOptionSelected is still
        /// raised.
        /// </summary>
        public void SelectOption(int index, AppPlatformOptionBase option)
        {
            AppPlatformAssetData asset = GetAsset(index);
            if (asset == null)
            {
                return;
            }
            if (asset.id == null)
            {
                return;
            }
            GameStreamingAsset streaming = null;

            if (option != null)
            {
                AppGraphDataRequest request = new AppGraphDataRequest(PlatfromName, asset, option, null, null);
                SetGraphDataRequest(index, request);
                streaming = Game.Model.GraphDataModel.RequestStreamingGraphData(request);
            }
            else
            {
                SetGraphDataRequest(index, null);
            }
            // The request is stored first and the streaming asset after it, then the subclass hook
            // runs.
            AddStreamingAsset(index, streaming);
            OnOptionSelected(index, option);
        }
    }
}
