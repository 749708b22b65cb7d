/*
 * Pairs binary game with the same structure as the long-term game, differing in its "pairs" name,
 * its own GUI container, pairs-mode option filtering, the expired-pairs list and the pairs
 * abuse-cancel flag. It does not override CanSell or CanRollover, so the base game decides those.
 */
using System.Collections.Generic;



namespace AssemblyCSharp
{
	public class AppPairsGame : AppBinaryGame
	{
		public AppPairsGame(AppMainModel mainModel) : base(mainModel)	{}
		
		

		#region Public API

		public override string GameName { get { return "pairs";	} }

		public override string GetTerm (AppPlatformTerms terms) { return terms.mobileApps.pairs; }

		#endregion Public API


		#region Component	
	
		public override GUIAbstractPlatformContainer CreatePlatformComponent (PrivotiaApplicationBase app, string name) {
			return new GUIContainerPairs(app, name, this);
		}
	
		#endregion Component	


		#region Option Filter
		
		protected override BinaryOptionFilter CreateOptionFilter()
		{
			return new BinaryOptionFilter(mConnection , BinaryMode.Pairs);
		}
		
		#endregion Option Filter

		#region Expired Filter
		
		/// <summary>
		/// Lazily yields only non-null, valid entries from the expired pairs list, and nothing when
		/// the result has an error or no data.
		/// </summary>
		protected override IEnumerable<AppExpiredPositionBase> FilterExpired(ExpiredPositionsEventsArgs args)
		{
			if (args.Error != null || args.Result == null || args.Result.data == null)  yield break;
			
			if (args.Result.data.expiredPairs == null) yield break;

			foreach (AppExpiredBinaryPosition pos in args.Result.data.expiredPairs)
			{
				if (pos == null) continue;
				
				if (pos.IsValid()) {
					// The game name goes on both the position and its option so they are
					// attributed to pairs.
					pos.GameId = GameName;
					pos.ExpiredOption.GameId = GameName;
					
					yield return pos;
				}
			}
		}
		
		#endregion Expired Filter

		#region Abuse Cancel
		
		/// <summary>
		/// Missing connection or customer data reads as true, while a missing abuse-cancel block or
		/// pairs flag reads as false; otherwise the flag's value is returned.
		/// </summary>
		public override bool AbuseCancel
		{
			get
			{			
				if(mConnection == null)
				{
					return true;
				}
				
				AppPlatformCustomerData customerData = mConnection.CustomerData;
				
				if(customerData == null)
				{
					return true;
				}
				
				AppPlatfromCustomerSpecificData customerSpecificData = customerData.GetSpeicificData();
				
				if(customerSpecificData == null)
				{
					return true;
				}
				
				if(customerSpecificData.abuseCancel == null)
				{
					return false;
				}
				
				if(!customerSpecificData.abuseCancel.pairs.HasValue)
				{
					return false;
				}
				
				return customerSpecificData.abuseCancel.pairs.Value;
			}
		}
		
		#endregion Abuse Cancel
	}
}
