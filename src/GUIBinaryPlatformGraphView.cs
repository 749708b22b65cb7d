using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The chart panel of the binary, long-term, pairs and sixty-second platforms: the asset's flag
	/// and name over the live chart of the selected option's stream.
	/// </summary>
	public class GUIBinaryPlatformGraphView : GUIAbstractPlatformGraphView
	{
		private GUIAssetView mAssetView;
		private GameStreamingAsset mStream;

		public GUIBinaryPlatformGraphView(PrivotiaApplicationBase app)
			: base(app, AppLayoutNames.Unity_Container_Assets_Info, AppLayoutNames.Unity_Container_Assets_Info, app.Resources.SpriteSheetCommon.Unity_Black_bg.Name)
		{
			AddChild(mAssetView = new GUIAssetView(app, AppLayoutNames.Unity_AssetView_Binary));
			AddChild(Graph = new GUIContainerGraph(app, FillName));
		}

		public GUIContainerGraph Graph { get; private set; }

		/// <summary>
		/// The asset view sits at the top tenth and the chart below it, unless the layout places
		/// them.
		/// </summary>
		protected override void CheckChildName(GUIComponent child)
		{
			if (child == mAssetView || child == Graph)
			{
				return;
			}
			base.CheckChildName(child);
		}

		internal override void PlaceChild(GUIComponent child)
		{
			Rect design;
			Rect position = Position;
			if (child == Graph)
			{
				float top = position.height * 0.12f;
				child.OnLayout(new Rect(position.x, position.y + top, position.width, position.height - top));
				return;
			}
			if (child == mAssetView && !TryGetDesignRect(child, out design))
			{
				child.OnLayout(new Rect(position.x, position.y, position.width, position.height * 0.12f));
				return;
			}
			base.PlaceChild(child);
		}

		/// <summary>
		/// Shows the request's stream (its own, started here and ended on the next change); null
		/// empties the chart.
		/// </summary>
		public override void SetAsset(AppGraphDataRequest request)
		{
			if (mStream != null)
			{
				mStream.OnEnd();
				mStream = null;
			}
			if (request == null)
			{
				mAssetView.FillFromAssetData(null);
				Graph.SetStream(null, 5);
				return;
			}
			mAssetView.FillFromAssetData(request.Asset);
			mStream = Game.Model.GraphDataModel.RequestStreamingGraphData(request);
			if (mStream != null)
			{
				mStream.OnStart();
			}
			int digits = 5;
			if (request.Asset != null && request.Asset.tailDigits.HasValue)
			{
				digits = request.Asset.tailDigits.Value;
			}
			Graph.SetStream(mStream, digits);
		}

		protected override void Update()
		{
			base.Update();
			if (mStream != null)
			{
				mStream.Update();
			}
		}

		/// <summary>
		/// Shown again after a shut-down.
		/// </summary>
		public override void TurnOn()
		{
			Graph.Visible = true;
		}

		/// <summary>
		/// Hides the chart while there is nothing to trade.
		/// </summary>
		public override void ShutDown()
		{
			Graph.Visible = false;
		}
	}
}
