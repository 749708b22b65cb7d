using System;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Small shared helpers: Unix time conversions, rect arithmetic for drawing, text helpers.
	/// </summary>
	public static class GameCommon
	{
		private static readonly DateTime mUnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Whole seconds since 1970-01-01 UTC. A local time is converted to UTC first; a time of
		/// unspecified kind is taken as UTC.
		/// </summary>
		public static long DateTimeToUnixTimeStamp(DateTime time)
		{
			if (time.Kind == DateTimeKind.Local)
			{
				time = time.ToUniversalTime();
			}
			return (long)Math.Floor((time.Ticks - mUnixEpoch.Ticks) / (double)TimeSpan.TicksPerSecond);
		}

		/// <summary>
		/// The UTC time (kind Utc) of a Unix timestamp in seconds, as the platform sends option
		/// start and end times.
		/// </summary>
		public static DateTime UnixTimeStampToDateTime(long timestamp)
		{
			return mUnixEpoch.AddSeconds(timestamp);
		}

		/// <summary>
		/// The object's type and its public fields and properties as "name=value", for reports.
		/// </summary>
		public static string DumpObject(object obj)
		{
			if (obj == null)
			{
				return "null";
			}
			StringBuilder sb = new StringBuilder(obj.GetType().Name).Append(" {");
			foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				sb.Append(' ').Append(field.Name).Append('=').Append(field.GetValue(obj) ?? "null").Append(';');
			}
			foreach (PropertyInfo property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.GetIndexParameters().Length == 0)
				{
					object value;
					try
					{
						value = property.GetValue(obj, null) ?? "null";
					}
					catch (TargetInvocationException e)
					{
						value = e.InnerException.GetType().Name;
					}
					sb.Append(' ').Append(property.Name).Append('=').Append(value).Append(';');
				}
			}
			return sb.Append(" }").ToString();
		}

		/// <summary>
		/// The point of the rect at the anchor given in fractions of its size: (0,0) is the top
		/// left corner, (0.5,0.5) the centre, (1,1) the bottom right.
		/// </summary>
		public static Vector2 InterpolateInRect(Rect rect, Vector2 anchor)
		{
			return new Vector2(rect.x + rect.width * anchor.x, rect.y + rect.height * anchor.y);
		}

		public static string NullToEmpty(string s)
		{
			return s ?? string.Empty;
		}

		/// <summary>
		/// The width that keeps the drawable's proportions at the given height.
		/// </summary>
		public static float GetWidthProportionalStrech(float height, IGameDrawable drawable)
		{
			return ProportionalSide(height, drawable.Width, drawable.Height);
		}

		/// <summary>
		/// The width that keeps the rect's proportions at the given height.
		/// </summary>
		public static float GetWidthProportionalStrech(float height, Rect rect)
		{
			return ProportionalSide(height, rect.width, rect.height);
		}

		/// <summary>
		/// The height that keeps the rect's proportions at the given width.
		/// </summary>
		public static float GetHeightProportionalStrech(float width, Rect rect)
		{
			return ProportionalSide(width, rect.height, rect.width);
		}

		// given * (numerator / denominator); a degenerate (zero) side gives 0.
		private static float ProportionalSide(float given, float numerator, float denominator)
		{
			if (denominator == 0f)
			{
				return 0f;
			}
			return given * numerator / denominator;
		}

		/// <summary>
		/// The part of outer given by inner in fractions of outer's size: inner (0, 0.5, 1, 0.5) is
		/// the lower half of outer.
		/// </summary>
		public static Rect SubRect(Rect outer, Rect inner)
		{
			return new Rect(outer.x + inner.x * outer.width,
				outer.y + inner.y * outer.height,
				inner.width * outer.width,
				inner.height * outer.height);
		}

		/// <summary>
		/// A string.Format pattern for a rate with at most the given number of tail (decimal)
		/// digits, trailing zeros omitted: 3 gives "{0:0.###}", 0 gives "{0:0}".
		/// </summary>
		public static string TailDigitsToFormatOmit(int digits)
		{
			if (digits <= 0)
			{
				return "{0:0}";
			}
			return "{0:0." + new string('#', digits) + "}";
		}
	}
}
