using System;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Holds the chart of the platform's stream. With AddMark set it marks the stream's own rate;
	/// GraphDataAvailable tells when the chart first has points of a new stream, OnAssetDroped
	/// when its stream is taken away.
	/// </summary>
	public class GUIContainerGraph : GUIComponent
	{
		private GUIGraphView mGraphView;
		private GUIRateLabel mOwnLabel;
		private GUIGraphView.GraphMark mOwnMark;
		private bool mAddMark = true;
		private bool mDataAnnounced;

		public GUIContainerGraph(PrivotiaApplicationBase app, string name) : base(app, name)
		{
			mGraphView = new GUIGraphView(app, name);
			mGraphView.Parent = this;
			mOwnLabel = new GUIRateLabel(app, string.Empty, string.Empty, app.Resources.GraphPipFont.FontName,
			                             app.Resources.GraphPipFont.BigSize, app.Resources.GraphPipFont.color, app.Resources.GraphPipFont.Size);
			mOwnLabel.WordWrap = false;
			mOwnLabel.CurrencyBackgroundDrawableUp = app.Resources.SpriteSheetCommon.Unity_Green_AssetArrow.Name;
			mOwnLabel.CurrencyBackgroundDrawableDown = app.Resources.SpriteSheetCommon.Unity_Red_AssetArrow.Name;
			mOwnLabel.CurrencyBackgroundDrawableGrey = app.Resources.SpriteSheetCommon.Unity_Grey_AssetArrow.Name;
		}

		public event Action GraphDataAvailable;

		public event Action OnAssetDroped;

		public GUIGraphView GraphView
		{
			get { return mGraphView; }
		}

		/// <summary>
		/// Whether the chart marks its stream's rate itself (off when the owner adds its marks).
		/// </summary>
		public bool AddMark
		{
			get { return mAddMark; }
			set
			{
				mAddMark = value;
				UpdateOwnMark();
			}
		}

		/// <summary>
		/// Shows the stream; null empties the chart and raises OnAssetDroped.
		/// </summary>
		public void SetStream(GameStreamingAsset stream, int tailDigits)
		{
			mGraphView.SetStream(stream);
			mOwnLabel.TailDigits = tailDigits;
			mDataAnnounced = false;
			UpdateOwnMark();
			if (stream == null && OnAssetDroped != null)
			{
				OnAssetDroped();
			}
		}

		private void UpdateOwnMark()
		{
			if (mOwnMark != null)
			{
				mOwnMark.Unhook();
				mGraphView.Marks.Remove(mOwnMark);
				mOwnMark = null;
			}
			if (mAddMark && mGraphView.Stream != null)
			{
				mOwnMark = new GUIGraphView.GraphMark(mGraphView.Stream, mGraphView.Marks.Count, mOwnLabel, 1f, true, Color.white);
				mGraphView.Marks.Add(mOwnMark);
			}
		}

		public override void OnLayout(Rect newPosition)
		{
			base.OnLayout(newPosition);
			mGraphView.OnLayout(newPosition);
		}

		protected override void Update()
		{
			base.Update();
			mGraphView.DoUpdate();
			if (!mDataAnnounced && mGraphView.Stream != null && mGraphView.Data.HasData())
			{
				mDataAnnounced = true;
				if (GraphDataAvailable != null)
				{
					GraphDataAvailable();
				}
			}
		}

		protected override void OnGUI()
		{
			base.OnGUI();
			mGraphView.DoGUI();
		}
	}
}
