using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// An action on an open position (cancel, sell, rollover, double up). It sends the position id
	/// and its game; after a success the customer data is reloaded before the callback, which gets
	/// null or the error text.
	/// </summary>
	public abstract class PositionOperationActionBase : TakePlatformActionBase
	{
		private Action<string> mCallback;

		public PositionOperationActionBase(AppPlatformPositionBase position, Action<string> callback, IPlatformConnection connection)
			: base(connection)
		{
			Position = position;
			mCallback = callback;
		}

		public AppPlatformPositionBase Position
		{
			get;
			private set;
		}

		protected override bool IsDerivedValid
		{
			get { return Position != null && !string.IsNullOrEmpty(Position.GetId()); }
		}

		public override string PlatformName
		{
			get { return Position != null ? Position.GameId : null; }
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
			form.AddField("positionId", Position.GetId());
			form.AddField("productName", Position.GameId ?? string.Empty);
			return FillOperationFields(form);
		}

		/// <summary>
		/// Adds the operation's own fields.
		/// </summary>
		protected virtual bool FillOperationFields(HttpEnabledConnection.PlatformRequest form)
		{
			return true;
		}

		/// <summary>
		/// The arguments of the OnPositionDataRefresh raised after the reload.
		/// </summary>
		protected virtual EventArgs RefreshArgs
		{
			get { return EventArgs.Empty; }
		}

		public override IJsonParsable CreateResponseObject()
		{
			return new AppPlatformActionResponse();
		}

		public override bool ProccessResponse(object result, string errors)
		{
			if (errors == null)
			{
				Connection.RefreshCustomerData(RefreshArgs, () => RunCallback(null));
			}
			else
			{
				RunCallback(errors);
			}
			return errors == null;
		}

		private void RunCallback(string errors)
		{
			if (mCallback != null)
				mCallback(errors);
		}
	}
}
