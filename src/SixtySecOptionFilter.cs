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
			AppPlatformData data = PlatformData;
			if (data == null || data.data == null || data.data.rulesSixtySeconds == null)
			{
				yield break;
			}
			foreach (AppPlatfrom60SecRule rule in data.data.rulesSixtySeconds)
			{
				if (rule == null || !rule.id.HasValue || !rule.assetId.HasValue || !rule.endTime.HasValue)
				{
					continue;
				}
				rule.GameId = GameId;
				yield return rule;
			}
		}

		protected override int? OptionAssetId(AppPlatformOptionBase option)
		{
			return ((AppPlatfrom60SecRule)option).assetId;
		}

		/// <summary>
		/// A rule is open until one second before its end time; the top view moves to the next rule
		/// at that moment.
		/// </summary>
		protected override bool IsOptionOpen(AppPlatformOptionBase option, DateTime utcNow)
		{
			return utcNow < OptionEnd(option) - EndMargin;
		}

		protected override DateTime OptionEnd(AppPlatformOptionBase option)
		{
			return ((AppPlatfrom60SecRule)option).endTime.Value;
		}
	}
}
