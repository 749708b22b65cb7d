using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// An action that sends one request object's fields and writes the reply back into the same
	/// object before handing it to the callback, which runs on the main thread. The errors string
	/// is null on success; on failure the reply (when it arrived) still carries its message and
	/// structured errors.
	/// </summary>
	public abstract class PlatformRequestActionBase<TRequest> : TakePlatformActionBase where TRequest : class
	{
		private Action<TRequest> mCallback;

		public PlatformRequestActionBase(TRequest request, Action<TRequest> callback, IPlatformConnection connection) : base(connection)
		{
			Request = request;
			mCallback = callback;
		}

		public TRequest Request
		{
			get;
			private set;
		}

		protected override bool IsDerivedValid
		{
			get { return Request != null; }
		}

		/// <summary>
		/// The reply is parsed even when it reports errors, so the field errors reach the request.
		/// </summary>
		public override bool ParseErrors
		{
			get { return true; }
		}

		public override bool ForceSecure
		{
			get { return false; }
		}

		public override string FormatUrl(string baseUrl, string toFormat, IPlatformConnection connection)
		{
			return string.Format(toFormat, baseUrl);
		}

		public override bool FillPostForm(HttpEnabledConnection.PlatformRequest form, IPlatformConnection connection)
		{
			IDictionary<string, string> fields = PostFields();
			if (fields == null)
				return false;
			foreach (KeyValuePair<string, string> field in fields)
			{
				form.AddField(field.Key, field.Value ?? string.Empty);
			}
			return true;
		}

		public override IJsonParsable CreateResponseObject()
		{
			return new AppPlatformActionResponse();
		}

		/// <summary>
		/// True for requests that change the customer's account: after their success the customer
		/// data is reloaded before the callback runs, so the callback already sees the new state.
		/// </summary>
		protected virtual bool RefreshesCustomerData
		{
			get { return false; }
		}

		/// <summary>
		/// Writes the outcome into the request, then runs the callback with it.
		/// </summary>
		public override bool ProccessResponse(object result, string errors)
		{
			ApplyResponse(result as AppPlatformActionResponse, errors);
			if (errors == null && RefreshesCustomerData)
			{
				Connection.RefreshCustomerData(EventArgs.Empty, RunCallback);
			}
			else
			{
				RunCallback();
			}
			return errors == null;
		}

		private void RunCallback()
		{
			if (mCallback != null)
				mCallback(Request);
		}

		/// <summary>
		/// The form fields of the request, named as the server's error keys.
		/// </summary>
		protected abstract IDictionary<string, string> PostFields();

		/// <summary>
		/// Writes the reply into the request. The response is null when no reply arrived or the
		/// action failed before sending; errors is then the reason.
		/// </summary>
		protected abstract void ApplyResponse(AppPlatformActionResponse response, string errors);

		/// <summary>
		/// The reply's message, else the errors text.
		/// </summary>
		protected static string MessageOf(AppPlatformActionResponse response, string errors)
		{
			if (response != null && response.message != null)
				return response.message;
			return errors;
		}
	}
}
