using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// An open sixty-second position; its expiry column counts the seconds down (the list ticks it
	/// once a second).
	/// </summary>
	public class GUISixtySecListItem : GUIStreamingListItemBase
	{
		public GUISixtySecListItem(PrivotiaApplicationBase app, AppPlatformPositionBase position, GUIScrollList parentList)
			: base(app, position, parentList)
		{
		}

		public AppPlatformPositionBase PlatformPosition
		{
			get { return StreamPosition; }
		}

		private App60SecPlatformPosition SixtyPosition
		{
			get { return (App60SecPlatformPosition)StreamPosition; }
		}

		/// <summary>
		/// Shows the seconds left; 0 or less shows the expiry time.
		/// </summary>
		public void Tick(double time)
		{
			if (time > 0)
			{
				SetColumn(ColumnExpiry, ((int)Math.Ceiling(time)).ToString());
			}
			else
			{
				DateTime? expiry = Expiry;
				SetColumn(ColumnExpiry, expiry.HasValue ? Game.Model.Time.FormatDateTime(expiry.Value, "HH:mm:ss") : string.Empty);
			}
		}

		protected override GamePositionDirection Direction
		{
			get { return SixtyPosition.position == "put" ? GamePositionDirection.Put : GamePositionDirection.Call; }
		}

		protected override decimal? Amount
		{
			get { return SixtyPosition.amount; }
		}

		protected override string PositionIdText
		{
			get { return SixtyPosition.PositionIdString; }
		}

		protected override DateTime? Expiry
		{
			get { return SixtyPosition.endDate; }
		}
	}
}
