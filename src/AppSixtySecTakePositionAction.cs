/*
 * Sends an order to open a sixty-second position and turns the reply into a cached position.
 * FormatUrl and FillPostForm shape the request from the rule, amount, direction and expiry fixed
 * at construction. CreateResponseObject gives an empty App60SecPlatformPosition for the reply, and
 * ProccessResponse runs the parsed reply through PositionFromResult and adds valid positions to
 * the game's PositionFilter.
 */
namespace AssemblyCSharp
{
	public class AppSixtySecTakePositionAction:TakePositionActionBase
	{
		private AppPlatfrom60SecRule mRule;
		private decimal mAmount;
		private int mExpiryTime;
		private GamePositionDirection mDirection;
		private bool mIsValid;
		private IPlatformConnection mConnection;
		private App60SecondGame mGame;
		private bool mAllowCancel=true;
		/// <summary>
		/// mIsValid is only ever set to true in this class, so IsValid depends solely on the base
		/// class's login check.
		/// </summary>
		public AppSixtySecTakePositionAction (App60SecondGame game,AppPlatfrom60SecRule option,decimal amount
		                                      ,GamePositionDirection direction,int expiryTime,IPlatformConnection connection):base(connection)
		{
			mExpiryTime=expiryTime;
			mGame=game;
			mIsValid=true;
			mRule=option;
			mAmount=amount;
			mDirection=direction;

			InitCancel(connection);


			mConnection=connection;
		}



		public override AppPlatformPositionBase PositionFromResult (AppPositionResultBase res)
		{
			// When the platform is not ready, null is returned, so ProccessResponse caches
			// nothing.
			if(!mConnection.IsPlatformReady) return null;

			App60SecPlatformPosition p=res as App60SecPlatformPosition;
			if(p==null) return null;
			// An invalid position is reported to the server but still returned; ProccessResponse
			// checks IsValid again before caching it.
			if(!p.IsValid())
			{
				GameLogger.ReportToServer("position invalid",GameCommon.DumpObject(p),2,true);

			}
			return p;
		}

		private void InitCancel(IPlatformConnection connection)
		{
			mAllowCancel=true;
		}


		protected override bool IsDerivedValid
		{
			get{
				return mIsValid;
			}
		}

		public override string ActionName{
			get{
				return ActionId;
			}
		}


		public override string PlatformName
		{
			get{
				return mRule.GameId;
			}
		}

		public override string FormatUrl (string baseUrl, string toFormat,IPlatformConnection connection)
		{
			// The {0} placeholder in toFormat receives baseUrl.
			return string.Format(toFormat,baseUrl);
				          
		}
		public override bool FillPostForm (HttpEnabledConnection.PlatformRequest form,IPlatformConnection connection)
		{
			// Amount is always sent with two decimals and a point, whatever the device's culture, so 5
			// becomes "5.00" and 1.005 is rounded to two places.
			string amount=string.Format(System.Globalization.CultureInfo.InvariantCulture,"{0:0.00}",mAmount);
			form.AddField("amount",amount);

			// Every direction other than Put is sent as call.
			string direction="call";
			if(mDirection==GamePositionDirection.Put)
			{
				direction="put";
			}
			form.AddField("position",direction);

			form.AddField("assetId",mRule.assetId.Value.ToString());
			form.AddField("ruleId",mRule.id.Value.ToString());
			form.AddField("expireIn",mExpiryTime);
			form.AddField("productName","sixtySeconds");
			form.AddField("sourcePlatform","regular");
			return true;
		}
		public override IJsonParsable CreateResponseObject ()
		{
			return CreateEmptyPosition();
		}
		public static  string ActionId{
			get{
				return "60SecTakePosition";
			}
		}

		public override AppPositionResultBase CreateEmptyPosition ()
		{  
			return new App60SecPlatformPosition(mRule.id.Value);
		}

		public override bool AllowCancel{
			get{
				return mAllowCancel;
			}
		}


		public override bool ProccessResponse (object result, string errors)
		{
			// Any error text means failure, but a reply of the wrong type or with no usable
			// position still returns true.
			if(errors!=null) return false;
			AppPositionResultBase response=result as AppPositionResultBase;
			if(response==null) return true;

			AppPlatformPositionBase p=PositionFromResult(response);
			if(p==null) return true;
			if(p.IsValid())
			{
				mGame.PositionFilter.AddCachePosition(p);
			}
			return true;
		}

		public override bool ForceSecure {
			get {
				return false;
			}
		}
	}
}
