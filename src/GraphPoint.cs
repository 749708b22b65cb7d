using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// One point of a rate graph: the rate at a UTC time.
	/// </summary>
	public class GraphPoint
	{
		public GraphPoint()
		{
		}

		public GraphPoint(decimal rate, DateTime time)
		{
			Rate = rate;
			Time = time;
		}

		public decimal Rate
		{
			get; set;
		}

		public DateTime Time
		{
			get; set;
		}
	}
}
