using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// The binary options of one product (binary, long term or pairs). The platform sends them in
	/// one list; each option's optionType names its product.
	/// </summary>
	public class BinaryOptionFilter : OptionFilterBase
	{
		private BinaryMode mMode;

		public BinaryOptionFilter(IPlatformConnection connection, BinaryMode mode) : base(connection)
		{
			this.mMode = mode;
		}

		/// <summary>
		/// "longTerm" and "pairs" name those products; any other type is a plain binary option.
		/// </summary>
		public static BinaryMode ModeOf(AppPlatformBinaryOption option)
		{
			string type = option.optionType;
			if (type != null)
			{
				if (string.Equals(type, "longTerm", StringComparison.OrdinalIgnoreCase))
				{
					return BinaryMode.LongTerm;
				}
				if (string.Equals(type, "pairs", StringComparison.OrdinalIgnoreCase))
				{
					return BinaryMode.Pairs;
				}
			}
			return BinaryMode.Binary;
		}

		/// <summary>
		/// Valid options of this product only; each is tagged with the game id.
		/// </summary>
		protected override IEnumerable<AppPlatformOptionBase> GameOptions()
		{
			return Tagged(d => d.binaryOptions, o => o.IsValid() && ModeOf(o) == mMode);
		}

		/// <summary>
		/// Open from its start (a negative start means no start bound) until one second before its
		/// end.
		/// </summary>
		protected override bool IsOptionOpen(AppPlatformOptionBase option, DateTime utcNow)
		{
			long start = ((AppPlatformBinaryOption)option).startDateTimestamp.Value;
			return (start < 0L || utcNow >= GameCommon.UnixTimeStampToDateTime(start)) && base.IsOptionOpen(option, utcNow);
		}

		protected override DateTime OptionEnd(AppPlatformOptionBase option)
		{
			return GameCommon.UnixTimeStampToDateTime(((AppPlatformBinaryOption)option).endDateTimestamp.Value);
		}
	}
}
