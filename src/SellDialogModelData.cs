namespace AssemblyCSharp
{
	/// <summary>
	/// What the sell dialog is opened with: the open position and the price the server offers for
	/// it (the reply of the price request, an AppBinaryBMOGetPriceResponse).
	/// </summary>
	public class SellDialogModelData
	{
		public SellDialogModelData(AppPlatformPositionBase position, object price)
		{
			Position = position;
			Price = price;
		}

		public AppPlatformPositionBase Position
		{
			get; private set;
		}

		public object Price
		{
			get; private set;
		}
	}
}
