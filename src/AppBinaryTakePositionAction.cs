using System;
using System.Globalization;

namespace AssemblyCSharp
{
	/// <summary>
	/// Opens a binary, long-term or pairs position on an option. The reply's position (or the error)
	/// goes into the trade data before the callback; the customer data is then reloaded so the open
	/// positions list gets the new position.
	/// </summary>
	public class AppBinaryTakePositionAction : TakePositionActionBase
	{
		private AppTakePositionData mData;
		private Action<AppTakePositionData> mCallback;

		public AppBinaryTakePositionAction(AppTakePositionData data, Action<AppTakePositionData> callback, IPlatformConnection connection)
			: base(connection)
		{
			mData = data;
			mCallback = callback;
		}

		public AppTakePositionData Data
		{
			get { return mData; }
		}

		protected override bool IsDerivedValid
		{
			get
			{
				return mData != null && mData.Option != null && mData.Asset != null && mData.Asset.id.HasValue
					&& !string.IsNullOrEmpty(mData.Option.GetId()) && mData.Amount > 0;
			}
		}

		public override string PlatformName
		{
			get { return mData.GameName; }
		}

		public override string ActionName
		{
			get { return "TakePosition"; }
		}

		public override bool ForceSecure
		{
			get { return false; }
		}

		public override bool AllowCancel
		{
			get { return true; }
		}

		public override string FormatUrl(string baseUrl, string toFormat, IPlatformConnection connection)
		{
			return string.Format(toFormat, baseUrl);
		}

		public override bool FillPostForm(HttpEnabledConnection.PlatformRequest form, IPlatformConnection connection)
		{
			form.AddField("amount", mData.Amount.ToString("0.00", CultureInfo.InvariantCulture));
			form.AddField("position", mData.Direction == AppTakePositionDirection.Put ? "put" : "call");
			form.AddField("assetId", mData.Asset.id.Value);
			form.AddField("optionId", mData.Option.GetId());
			form.AddField("productName", mData.GameName);
			form.AddField("sourcePlatform", "regular");
			return true;
		}

		public override IJsonParsable CreateResponseObject()
		{
			return CreateEmptyPosition();
		}

		public override AppPositionResultBase CreateEmptyPosition()
		{
			return new AppBinaryPlatformPosition();
		}

		/// <summary>
		/// The reply as a position of this trade's game; null when it is not a binary position.
		/// </summary>
		public override AppPlatformPositionBase PositionFromResult(AppPositionResultBase result)
		{
			AppBinaryPlatformPosition position = result as AppBinaryPlatformPosition;
			if (position == null)
				return null;
			position.GameId = mData.GameName;
			return position;
		}

		public override bool ProccessResponse(object result, string errors)
		{
			if (mData != null)
			{
				mData.Errors = errors;
				mData.Position = errors == null ? PositionFromResult(result as AppPositionResultBase) : null;
			}
			if (errors == null)
				Connection.RefreshCustomerData(EventArgs.Empty, null);
			if (mCallback != null)
				mCallback(mData);
			return errors == null;
		}
	}
}
