/*
 * Adds to the action base what opening a position needs: reply-to-position conversion, an empty
 * reply object and a cancel flag.
 */
namespace AssemblyCSharp
{
	public abstract class TakePositionActionBase:TakePlatformActionBase
	{
		public TakePositionActionBase(IPlatformConnection connection):base(connection)
		{
		}
		public abstract AppPlatformPositionBase PositionFromResult (AppPositionResultBase result);
		public abstract AppPositionResultBase CreateEmptyPosition ();

		public abstract bool AllowCancel{get;}
	}
}
