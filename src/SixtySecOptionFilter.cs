using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// The sixty-second rules of the platform data. A rule takes positions until its endTime, after
	/// which the next rule of the asset takes over.
	/// </summary>
	public class SixtySecOptionFilter : OptionFilterBase
	{
		public SixtySecOptionFilter(IPlatformConnection connection) : base(connection)
		{
		}

		/// <summary>
		/// Rules with an id, an asset and an end time, tagged with the game id.
		/// </summary>
		protected override IEnumerable<AppPlatformOptionBase> GameOptions()
		{
			return Tagged(d => d.rulesSixtySeconds, r => r.id.HasValue && r.assetId.HasValue && r.endTime.HasValue);
		}

		protected override DateTime OptionEnd(AppPlatformOptionBase option)
		{
			return ((AppPlatfrom60SecRule)option).endTime.Value;
		}
	}
}
