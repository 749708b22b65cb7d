/*
 * Carries the outcome of an expired-positions request to event handlers: the action, game id,
 * error text and result object are fixed at construction, while Data can be assigned afterwards.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class ExpiredPositionsEventsArgs : EventArgs
	{
		public GetExpiredPositionsAction Action { get; private set; }

		public AppExpiredPositionsObject Result { get; private set; }

		public IEnumerable<AppExpiredPositionBase> Data { get; set; }

		public string GameId { get; private set; }

		public string Error { get; private set; }

		public ExpiredPositionsEventsArgs(GetExpiredPositionsAction action, string gameId, string error, AppExpiredPositionsObject result)
		{
			this.Error = error;
			this.GameId = gameId;
			this.Result = result;
			this.Action = action;
		}
	}
}
