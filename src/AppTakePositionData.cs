using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// One trade from the press of Call or Put until the server's answer: what was asked (game,
	/// option, asset, amount, side) and what came back (Position or Errors). The side is chosen
	/// in game terms and kept as the confirmation's AppTakePositionDirection.
	/// </summary>
	public class AppTakePositionData
	{
		public AppTakePositionData(string gameName, AppPlatformOptionBase option, AppPlatformAssetData asset, decimal amount, GamePositionDirection direction)
		{
			GameName = gameName;
			Option = option;
			Asset = asset;
			Amount = amount;
			Direction = ToTakePositionDirection(direction);
		}

		public string GameName
		{
			get; private set;
		}

		public AppPlatformOptionBase Option
		{
			get; private set;
		}

		public AppPlatformAssetData Asset
		{
			get; private set;
		}

		/// <summary>
		/// The investment.
		/// </summary>
		public decimal Amount
		{
			get; private set;
		}

		public AppTakePositionDirection Direction
		{
			get; private set;
		}

		/// <summary>
		/// The position the server answered with; null until then or on failure.
		/// </summary>
		public object Position
		{
			get; set;
		}

		/// <summary>
		/// Product-specific extras (the forex selection, the sixty-second expiry).
		/// </summary>
		public object[] AdditionalData
		{
			get; set;
		}

		/// <summary>
		/// Milliseconds the user has to cancel the taken position.
		/// </summary>
		public int CancelTime
		{
			get; set;
		}

		/// <summary>
		/// UTC time the trade was sent.
		/// </summary>
		public DateTime TakeTime
		{
			get; set;
		}

		/// <summary>
		/// The server's error text; null when the trade went through.
		/// </summary>
		public string Errors
		{
			get; set;
		}

		/// <summary>
		/// The game's side as the confirmation's side: Put stays put, anything else is a call.
		/// </summary>
		private static AppTakePositionDirection ToTakePositionDirection(GamePositionDirection direction)
		{
			if (direction == GamePositionDirection.Put)
			{
				return AppTakePositionDirection.Put;
			}
			return AppTakePositionDirection.Call;
		}
	}
}
