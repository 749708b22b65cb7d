/*
 * Keeps a clock aligned to the server. A Stopwatch started at construction gives a local time that
 * later system clock changes do not affect, and SetQuery stores that time's offset from a server
 * timestamp. UtcNow adds that offset, and Now and FormatDateTime also add the stored time-zone
 * offset.
 */
using System;
using System.Diagnostics;


namespace AssemblyCSharp
{
	public class PlatformSynchronizedTime:IPlatformTime
	{
		private DateTime mServerUtcTime;
		private DateTime mQueryUtcTime;
		private TimeSpan mDiffrence;
		private TimeSpan mTimeZone;
		private Stopwatch mWatch;
		private DateTime mItemStart;
		private string mTimeZoneName="GMT";

		/// <summary>
		/// The offset starts near zero, so UtcNow follows the system clock until SetQuery is
		/// called.
		/// </summary>
		public PlatformSynchronizedTime ()
		{
			var utcNow=DateTime.UtcNow;
			var queryUtcTime=DateTime.UtcNow;
			mItemStart=utcNow; 
			mWatch=new Stopwatch();
			mWatch.Start();
			SetQuery(utcNow,queryUtcTime,TimeSpan.Zero,TimeSpan.Zero,"GMT");
		}

		public void SetQuery(DateTime serverUtcTime,DateTime queryUtcTime,TimeSpan roundTrip)
		{
			mServerUtcTime=serverUtcTime;
			mQueryUtcTime=LocalTime;
			// Half the round trip, truncated to whole milliseconds, counts as the reply's transit
			// time: server 12:00:01, local 12:00:00 and a 400 ms round trip give a 1.2 s offset.
			roundTrip=new TimeSpan(0,0,0,0,(int)(roundTrip.TotalMilliseconds/2));
			mDiffrence=mServerUtcTime-mQueryUtcTime+roundTrip;
		}

		public void SetTimeZone (TimeSpan timeZone,string timeZoneName)
		{
			mTimeZone = timeZone;
			mTimeZoneName=timeZoneName;
		}

		public void SetQuery(DateTime serverUtcTime,DateTime queryUtcTime,TimeSpan roundTrip,TimeSpan timeZone,string timeZoneName)
		{
			SetTimeZone(timeZone,timeZoneName);
			SetQuery(serverUtcTime,queryUtcTime,roundTrip);
		}
		public string TimeZone {
			get {
				return mTimeZoneName;
			}
		}
		public TimeSpan TimeZoneOffset {
			get {
				return mTimeZone;
			}
		}

		private DateTime LocalTime{
			get{
				return mItemStart+TimeSpan.FromMilliseconds(mWatch.ElapsedMilliseconds);
			}
		}


		public Object Tag{
			get;
			set;
		}

		public String FormatDateTime(System.DateTime date, String format)
		{
			date += mTimeZone;
			return date.ToString(format);			
		}

		public DateTime UtcNow {
			get {
				return LocalTime+mDiffrence;
			}
		}

		public DateTime Now {
			get {
				return UtcNow+mTimeZone;
			}
		}

	}
}
