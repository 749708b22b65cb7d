using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// An open binary, long-term or pairs position in the position lists.
	/// </summary>
	public class GUIBinaryPositionListItem : GUIStreamingListItemBase
	{
		public GUIBinaryPositionListItem(PrivotiaApplicationBase app, AppPlatformPositionBase position, GUIScrollList parentList)
			: base(app, position, parentList)
		{
		}

		private AppBinaryPlatformPosition BinaryPosition
		{
			get { return (AppBinaryPlatformPosition)StreamPosition; }
		}

		protected override GamePositionDirection Direction
		{
			get { return BinaryPosition.position == "put" ? GamePositionDirection.Put : GamePositionDirection.Call; }
		}

		protected override decimal? Amount
		{
			get { return BinaryPosition.amount; }
		}

		protected override string PositionIdText
		{
			get { return BinaryPosition.id.HasValue ? BinaryPosition.id.Value.ToString() : string.Empty; }
		}

		/// <summary>
		/// The end of the position's option, while the platform data lists it.
		/// </summary>
		protected override DateTime? Expiry
		{
			get
			{
				if (Logic == null || !BinaryPosition.optionId.HasValue)
				{
					return null;
				}
				AppPlatformBinaryOption option = Logic.OptionFilter.OptionById(BinaryPosition.optionId.Value.ToString()) as AppPlatformBinaryOption;
				if (option == null || !option.endDateTimestamp.HasValue)
				{
					return null;
				}
				return GameCommon.UnixTimeStampToDateTime(option.endDateTimestamp.Value);
			}
		}
	}
}
