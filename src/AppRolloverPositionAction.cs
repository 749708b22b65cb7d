/*
 * Builds a RolloverPosition request for an open position; it is valid only with an option that has
 * a server id, and it adds that id to the form as optionId.
 */
using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Moves an open position to a later option of the same asset.
	/// </summary>
	public class AppRolloverPositionAction : PositionOperationActionBase
	{
		private AppPlatformOptionBase mOption;

		public AppRolloverPositionAction(AppPlatformPositionBase position, AppPlatformOptionBase option, Action<string> callback, IPlatformConnection connection)
			: base(position, callback, connection)
		{
			mOption = option;
		}

		public override string ActionName
		{
			get { return "RolloverPosition"; }
		}

		protected override bool IsDerivedValid
		{
			// GetId is empty when the option came without an id, so such an option fails this
			// check.
			get { return base.IsDerivedValid && mOption != null && !string.IsNullOrEmpty(mOption.GetId()); }
		}

		protected override bool FillOperationFields(HttpEnabledConnection.PlatformRequest form)
		{
			form.AddField("optionId", mOption.GetId());
			return true;
		}
	}
}
