using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The rate chart of one stream: the points of the last Span as a line scaled to their range,
	/// the lowest and highest rate at the side, and marks (a rate label with an optional line)
	/// that follow their own streams.
	/// </summary>
	public class GUIGraphView : GUIComponent
	{
		/// <summary>
		/// How much time the chart shows, back from its newest point.
		/// </summary>
		public static readonly TimeSpan Span = AppGraphDataModel.HistorySpan;

		/// <summary>
		/// The line is drawn through at most this many points.
		/// </summary>
		public const int MaxDrawnPoints = 30;

		private static Texture2D sLineTexture;

		private AppGraphData mData = new AppGraphData(Span);
		private GameStreamingAsset mStream;
		private List<GraphMark> mMarks = new List<GraphMark>();

		public GUIGraphView(PrivotiaApplicationBase app, string name) : base(app, name)
		{
		}

		public List<GraphMark> Marks
		{
			get { return mMarks; }
		}

		/// <summary>
		/// The points shown, oldest first.
		/// </summary>
		public IList<GraphPoint> Points
		{
			get { return mData.Points; }
		}

		/// <summary>
		/// The chart's point series.
		/// </summary>
		public AppGraphData Data
		{
			get { return mData; }
		}

		public GameStreamingAsset Stream
		{
			get { return mStream; }
		}

		/// <summary>
		/// Follows another stream (null shows nothing); the points of the previous one are dropped.
		/// </summary>
		public void SetStream(GameStreamingAsset stream)
		{
			if (mStream != null)
			{
				mStream.AssetUpdated -= AssetUpdated;
			}
			mData.Clear();
			mStream = stream;
			if (mStream != null)
			{
				mStream.AssetUpdated += AssetUpdated;
			}
		}

		private void AssetUpdated(object sender, GameAssetData.AssetChangeEventArgs e)
		{
			AddPoint(e.UpdateTime, e.Rate);
		}

		/// <summary>
		/// Inserts the point in time order (history may arrive after live points) and drops points
		/// older than Span before the newest.
		/// </summary>
		public void AddPoint(DateTime time, decimal rate)
		{
			mData.AddPoint(time, rate);
		}

		/// <summary>
		/// The lowest and highest rate among the points and the marks; false with no point.
		/// </summary>
		private bool GetRange(out decimal min, out decimal max)
		{
			mData.GetMinMax(Span, out min, out max);
			if (!mData.HasData())
			{
				return false;
			}
			foreach (GraphMark mark in mMarks)
			{
				if (mark.Rate.HasValue)
				{
					min = Math.Min(min, mark.Rate.Value);
					max = Math.Max(max, mark.Rate.Value);
				}
			}
			return true;
		}

		/// <summary>
		/// The y of a rate in the chart's rect (the highest rate at the top); a flat range sits in
		/// the middle.
		/// </summary>
		private float RateToY(decimal rate, decimal min, decimal max, Rect area)
		{
			if (max <= min)
			{
				return area.y + area.height / 2f;
			}
			float share = (float)((rate - min) / (max - min));
			return area.yMax - share * area.height;
		}

		protected override void Update()
		{
			base.Update();
			foreach (GraphMark mark in mMarks)
			{
				mark.Label.DoUpdate();
			}
		}

		protected override void OnGUI()
		{
			base.OnGUI();
			if (Event.current == null || Event.current.type != EventType.Repaint)
			{
				return;
			}
			decimal min;
			decimal max;
			if (!GetRange(out min, out max))
			{
				return;
			}
			Rect area = Position;
			if (sLineTexture == null)
			{
				sLineTexture = new Texture2D(1, 1);
				sLineTexture.name = "graph_line";
			}
			DrawLine(area, min, max);
			int digits = DigitsOf(mStream);
			GUI.Label(new Rect(area.x, area.y, area.width, 16f), max.ToString("F" + digits, CultureInfo.InvariantCulture));
			GUI.Label(new Rect(area.x, area.yMax - 16f, area.width, 16f), min.ToString("F" + digits, CultureInfo.InvariantCulture));
			DrawMarks(area, min, max);
		}

		/// <summary>
		/// A step line through evenly chosen points, spread over the chart's width by time.
		/// </summary>
		private void DrawLine(Rect area, decimal min, decimal max)
		{
			if (!mData.IsValid())
			{
				return;
			}
			IList<GraphPoint> points = mData.Points;
			int count = points.Count;
			double seconds = mData.TotalTime().TotalSeconds;
			int step = Math.Max(1, (count + MaxDrawnPoints - 1) / MaxDrawnPoints);
			GraphPoint previous = null;
			for (int i = 0; i < count; i += step)
			{
				GraphPoint point = points[i];
				if (i + step >= count)
				{
					point = mData.LastPoint();
				}
				if (previous != null)
				{
					float x0 = TimeToX(previous.Time, seconds, area);
					float x1 = TimeToX(point.Time, seconds, area);
					float y0 = RateToY(previous.Rate, min, max, area);
					float y1 = RateToY(point.Rate, min, max, area);
					GUI.DrawTexture(new Rect(x0, y0, Math.Max(1f, x1 - x0), 1f), sLineTexture);
					GUI.DrawTexture(new Rect(x1, Math.Min(y0, y1), 1f, Math.Max(1f, Math.Abs(y1 - y0))), sLineTexture);
				}
				previous = point;
			}
		}

		private float TimeToX(DateTime time, double totalSeconds, Rect area)
		{
			if (totalSeconds <= 0)
			{
				return area.xMax;
			}
			return area.x + (float)((time - mData.MinimumTime()).TotalSeconds / totalSeconds) * area.width;
		}

		/// <summary>
		/// Each mark's line across the chart and its label at the right edge; a label that would
		/// cover the label of the mark it follows is moved above it.
		/// </summary>
		private void DrawMarks(Rect area, decimal min, decimal max)
		{
			Dictionary<GraphMark, Rect> placed = new Dictionary<GraphMark, Rect>();
			for (int pass = 0; pass < 2; pass++)
			{
				foreach (GraphMark mark in mMarks)
				{
					// Marks that follow another are placed after it.
					if ((mark.FollowMark != null) != (pass == 1) || !mark.Rate.HasValue)
					{
						continue;
					}
					float y = RateToY(mark.Rate.Value, min, max, area);
					float height = 18f;
					Rect labelRect = new Rect(area.xMax - 80f, y - height / 2f, 80f, height);
					Rect followed;
					if (mark.FollowMark != null && placed.TryGetValue(mark.FollowMark, out followed) && followed.Overlaps(labelRect))
					{
						labelRect.y = followed.y - height;
					}
					placed[mark] = labelRect;
					if (mark.ShowLine)
					{
						Color color = GUI.color;
						GUI.color = new Color(mark.Color.r, mark.Color.g, mark.Color.b, color.a * mark.Alpha);
						GUI.DrawTexture(new Rect(area.x, y, area.width, 1f), sLineTexture);
						GUI.color = color;
					}
					mark.Label.OnLayout(labelRect);
					mark.Label.DoGUI();
				}
			}
		}

		private int DigitsOf(GameStreamingAsset stream)
		{
			if (stream != null)
			{
				AppPlatformAssetData asset = Game.Model.GetAssetById(stream.AssetIntId);
				if (asset != null && asset.tailDigits.HasValue)
				{
					return asset.tailDigits.Value;
				}
			}
			return 5;
		}

		/// <summary>
		/// A rate the chart marks: the rate of its stream, shown in its label at the chart's right
		/// edge, with a line across the chart when ShowLine is set.
		/// </summary>
		public class GraphMark
		{
			private decimal? mRate;

			/// <param name="stream">The stream whose rate the mark shows (may be null).</param>
			/// <param name="index">Which of the chart's marks this is, counted from 0.</param>
			/// <param name="label">Shows the rate.</param>
			/// <param name="alpha">Opacity of the line.</param>
			/// <param name="showLine">Whether a line is drawn across the chart at the rate.</param>
			/// <param name="color">Colour of the line.</param>
			public GraphMark(GameStreamingAsset stream, int index, GUIRateLabel label, float alpha, bool showLine, Color color)
			{
				this.Stream = stream;
				this.Index = index;
				this.Label = label;
				this.Alpha = alpha;
				this.ShowLine = showLine;
				this.Color = color;
				if (stream != null)
				{
					mRate = stream.CurrentRate;
					stream.AssetUpdated += AssetUpdated;
				}
				ShowRate();
			}

			public GameStreamingAsset Stream { get; private set; }

			public int Index { get; private set; }

			public GUIRateLabel Label { get; private set; }

			public float Alpha { get; private set; }

			public bool ShowLine { get; private set; }

			public Color Color { get; private set; }

			/// <summary>
			/// The mark whose label this one keeps clear of.
			/// </summary>
			public GraphMark FollowMark { get; set; }

			/// <summary>
			/// The last rate of the stream, or null before any.
			/// </summary>
			public decimal? Rate
			{
				get { return mRate; }
			}

			/// <summary>
			/// Stops following the stream.
			/// </summary>
			public void Unhook()
			{
				if (Stream != null)
				{
					Stream.AssetUpdated -= AssetUpdated;
				}
			}

			private void AssetUpdated(object sender, GameAssetData.AssetChangeEventArgs e)
			{
				mRate = e.Rate;
				ShowRate();
			}

			private void ShowRate()
			{
				if (Label == null)
				{
					return;
				}
				Label.Text = mRate.HasValue ? mRate.Value.ToString("F" + Label.TailDigits, CultureInfo.InvariantCulture) : string.Empty;
			}
		}
	}
}
