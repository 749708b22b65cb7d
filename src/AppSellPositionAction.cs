using System;
using System.Globalization;

namespace AssemblyCSharp
{
	/// <summary>
	/// Sells an open position back at the price the server quoted for it.
	/// </summary>
	public class AppSellPositionAction : PositionOperationActionBase
	{
		private decimal mPrice;

		public AppSellPositionAction(AppPlatformPositionBase position, decimal price, Action<string> callback, IPlatformConnection connection)
			: base(position, callback, connection)
		{
			mPrice = price;
		}

		public override string ActionName
		{
			get { return "SellPosition"; }
		}

		protected override bool FillOperationFields(HttpEnabledConnection.PlatformRequest form)
		{
			form.AddField("price", mPrice.ToString("0.00", CultureInfo.InvariantCulture));
			return true;
		}
	}
}
