/*
 * Long-term binary game that names itself "longTerm", builds its GUI container and an option
 * filter in long-term mode, and decides when a position may be sold early. It also picks long-term
 * positions out of expired-position results, tagging each with the game name. It reads the
 * customer's long-term abuse-cancel flag. Rollover is never offered.
 */
using System;
using System.Collections.Generic;



namespace AssemblyCSharp
{
	public class AppLongTermGame : AppBinaryGame
	{
		public AppLongTermGame(AppMainModel mainModel) : base(mainModel)
		{
			
		}
		
		#region Public API
		
		public override string GameName { get { return "longTerm"; } }
		
		public override string GetTerm (AppPlatformTerms terms) { return terms.mobileApps.longTerm; }
		
		#endregion Public API

		#region Component
		
		public override GUIAbstractPlatformContainer CreatePlatformComponent(PrivotiaApplicationBase app, string name) {
			return new GUIContainerLongTerm(app, name, this);
		}
		
		/// <summary>
		/// Returns true only when the option is found and valid, buyout is not suspended, every
		/// timing field is present, the asset does not disable early close, and now lies inside the
		/// buyout window before expiry.
		/// </summary>
		public override bool CanSell (AppPlatformPositionBase position, decimal currentRate)
		{
			AppBinaryPlatformPosition pos = position as AppBinaryPlatformPosition;

			AppPlatformBinaryOption option = OptionFilter.OptionById(pos.optionId.Value.ToString()) as AppPlatformBinaryOption;
			
			if (option == null) return false;
			if (!option.IsValid ()) return false;
			
			AppPlatformAssetEntry asset = mConnection.GetAssetDataById(option.assetId.Value);
			
			if(asset == null || asset.AssetData == null) return false;

			// Check the asset permits the option buy out possibility
			if (option.bmoSuspended.GetValueOrDefault() || !option.noPositionTime.HasValue || !option.endDate.HasValue || !option.maxBuyOutTime.HasValue || !option.endDateTimestamp.HasValue)
			{
				return false;
			}
			
			// Make sure the asset allow early close
			if (asset.AssetData.bmoEnabled.HasValue)
			{
				if (!asset.AssetData.bmoEnabled.Value) {					
					return false;
				}
			}
			
			// Check requested position is posible 
			DateTime now = mConnection.Time.UtcNow;
			
			// Too close to expiry: with noPositionTime 5 the window closes 5 minutes before the
			// end date.
			if(now + TimeSpan.FromMinutes(option.noPositionTime.Value) > GameCommon.UnixTimeStampToDateTime(option.endDateTimestamp.Value))
			{
				return false;
			}
			
			// maxBuyOutTime is multiplied by 60 to match the timestamp's units; with maxBuyOutTime
			// 30 and noPositionTime 5, selling is allowed from 30 minutes to 5 minutes before the
			// end.
			DateTime maxBuyoutDate = GameCommon.UnixTimeStampToDateTime(option.endDateTimestamp.Value - (option.maxBuyOutTime.Value * 60));
			
			if(now < maxBuyoutDate)
			{
				return false;
			}
			
			return true;
		}

		public override bool CanRollover (AppPlatformPositionBase position, decimal currentRate)
		{
			return false;
		}

		#endregion Component
		
		#region Option Filter
				
		protected override BinaryOptionFilter CreateOptionFilter()
		{
			return new BinaryOptionFilter(mConnection , BinaryMode.LongTerm);
		}
		
		#endregion Option Filter

		#region Expired Filter
		
		/// <summary>
		/// Lazily yields nothing when the result carries an error or lacks data, and otherwise only
		/// the non-null, valid long-term entries.
		/// </summary>
		protected override IEnumerable<AppExpiredPositionBase> FilterExpired(ExpiredPositionsEventsArgs args)
		{
			if (args.Error != null || args.Result == null || args.Result.data == null)  yield break;
			
			if (args.Result.data.expiredLongTerm == null) yield break;

			foreach (AppExpiredBinaryPosition pos in args.Result.data.expiredLongTerm)
			{
				if (pos == null) continue;
				
				if (pos.IsValid()) {
					// Both the position and its option are stamped so later lookups attribute them
					// to this game.
					pos.GameId = GameName;
					pos.ExpiredOption.GameId = GameName;
					
					yield return pos;
				}
			}
		}
		
		#endregion Expired Filter

		#region Abuse Cancel
		
		/// <summary>
		/// Defaults to true when the connection, customer data or customer-specific data is
		/// missing, but to false when the abuse-cancel block or its long-term flag is absent.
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
				
				if(!customerSpecificData.abuseCancel.longTerm.HasValue)
				{
					return false;
				}
				
				return customerSpecificData.abuseCancel.longTerm.Value;
			}
		}
		
		#endregion Abuse Cancel
	}
	
}
