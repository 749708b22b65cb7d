using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Carries the outcome of a get-expired-rates request. Data is filled by the receiver after
	/// filtering the result.
	/// </summary>
	public class ExpiredRatesEventArgs : EventArgs
	{
		public ExpiredRatesEventArgs(GetExpiredRatesAction action, string error, AppExpiredRatesObject result)
		{
			Action = action;
			Error = error;
			Result = result;
		}

		public GetExpiredRatesAction Action { get; private set; }

		public AppExpiredRatesObject Result { get; private set; }

		public string Error { get; private set; }

		public IEnumerable<AppExpiredRatesInnerObject> Data { get; set; }
	}
}
