/*
 * Abstract contract for graph data sources: presence and validity checks, earliest time, last
 * point, total span, and min and max over a viewing window.
 */
using System;

namespace AssemblyCSharp
{
    public abstract class AppGraphDataBase
    {
        public abstract bool HasData();

        public abstract bool IsEmpty();

        public abstract DateTime MinimumTime();

        public abstract bool IsValid();

        public abstract GraphPoint LastPoint();

        public abstract void GetMinMax(TimeSpan viewTime, out decimal min, out decimal max);

        public abstract TimeSpan TotalTime();

        public AppGraphDataBase()
        {
        }
    }
}
