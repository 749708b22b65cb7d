using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// The points of one chart, oldest first, kept within a time span back from the newest.
	/// </summary>
	public class AppGraphData : AppGraphDataBase
	{
		private List<GraphPoint> mPoints = new List<GraphPoint>();
		private TimeSpan mKeepTime;

		/// <param name="keepTime">How far back from the newest point points are kept.</param>
		public AppGraphData(TimeSpan keepTime)
		{
			mKeepTime = keepTime;
		}

		/// <summary>
		/// The points, oldest first.
		/// </summary>
		public IList<GraphPoint> Points
		{
			get { return mPoints; }
		}

		public void Clear()
		{
			mPoints.Clear();
		}

		/// <summary>
		/// Inserts the point in time order (history may arrive after live points) and drops points
		/// older than the kept span before the newest.
		/// </summary>
		public void AddPoint(DateTime time, decimal rate)
		{
			int index = mPoints.Count;
			while (index > 0 && mPoints[index - 1].Time > time)
			{
				index--;
			}
			mPoints.Insert(index, new GraphPoint(rate, time));
			DateTime oldest = LastPoint().Time - mKeepTime;
			int drop = 0;
			while (drop < mPoints.Count && mPoints[drop].Time < oldest)
			{
				drop++;
			}
			if (drop > 0)
			{
				mPoints.RemoveRange(0, drop);
			}
		}

		public override bool HasData()
		{
			return !IsEmpty();
		}

		public override bool IsEmpty()
		{
			return mPoints.Count == 0;
		}

		/// <summary>
		/// The time of the oldest point; DateTime.MinValue with no point.
		/// </summary>
		public override DateTime MinimumTime()
		{
			return IsEmpty() ? DateTime.MinValue : mPoints[0].Time;
		}

		/// <summary>
		/// Whether there are enough points for a line (two or more).
		/// </summary>
		public override bool IsValid()
		{
			return mPoints.Count >= 2;
		}

		/// <summary>
		/// The newest point, or null with no point.
		/// </summary>
		public override GraphPoint LastPoint()
		{
			return IsEmpty() ? null : mPoints[mPoints.Count - 1];
		}

		/// <summary>
		/// The lowest and highest rate of the points no older than viewTime before the newest;
		/// both 0 with no point.
		/// </summary>
		public override void GetMinMax(TimeSpan viewTime, out decimal min, out decimal max)
		{
			min = 0M;
			max = 0M;
			GraphPoint last = LastPoint();
			if (last == null)
			{
				return;
			}
			min = last.Rate;
			max = last.Rate;
			for (int i = mPoints.Count - 2; i >= 0 && last.Time - mPoints[i].Time <= viewTime; i--)
			{
				min = Math.Min(min, mPoints[i].Rate);
				max = Math.Max(max, mPoints[i].Rate);
			}
		}

		/// <summary>
		/// The time from the oldest point to the newest; zero with fewer than two points.
		/// </summary>
		public override TimeSpan TotalTime()
		{
			return IsEmpty() ? TimeSpan.Zero : LastPoint().Time - mPoints[0].Time;
		}
	}
}
