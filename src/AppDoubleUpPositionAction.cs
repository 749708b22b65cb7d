using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Doubles an open position: a second stake on the same option and side. The error text, or
	/// null, goes into the request's Errors before the callback.
	/// </summary>
	public class AppDoubleUpPositionAction : PositionOperationActionBase
	{
		public AppDoubleUpPositionAction(AppDoubleUpRequest request, Action<AppDoubleUpRequest> callback, IPlatformConnection connection)
			: base(request != null ? request.Position : null, errors => {
				if (request == null)
					return;
				request.Errors = errors;
				if (callback != null)
					callback(request);
			}, connection)
		{
		}

		public override string ActionName
		{
			get { return "DoubleUpPosition"; }
		}
	}
}
