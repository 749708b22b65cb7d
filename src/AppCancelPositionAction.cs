using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Cancels a position just taken, inside its cancel window. The lists of expired positions and
	/// rates reload on the "Canceled" refresh that follows.
	/// </summary>
	public class AppCancelPositionAction : PositionOperationActionBase
	{
		public AppCancelPositionAction(AppPlatformPositionBase position, Action<string> callback, IPlatformConnection connection)
			: base(position, callback, connection)
		{
		}

		public override string ActionName
		{
			get { return "CancelPosition"; }
		}

		protected override EventArgs RefreshArgs
		{
			get { return new SimpleEventArgs("Canceled"); }
		}
	}
}
