/*
 * Builds and holds the application's sub-models and game logics, and passes many requests straight
 * to the platform connection. The constructor only stores the app, connection, view and
 * controller. InnerInitialize creates each sub-model through an overridable Create method, so a
 * subclass can replace any of them, and then registers the game logics with the connection.
 * UpdateDerived then drives every registered game logic. Expired-rate requests are tracked per
 * action, so one shared completion handler can send filtered results to each caller's own
 * callback.
 */
using System;
using LitJson;
using System.Linq;
using System.Collections.Generic;




namespace AssemblyCSharp
{
	/// <summary>
	/// This is the main controller - it is the the glue that maintains the different controllers and models the application has.
	/// This is the central model  that control the main applicationng 
	/// </summary>
	public class AppMainModel: AppMainModelBase
	{
		IAppMainController  mInput;
		IAppMainView mView;
		AppPlatformMobileTerms  mTerms;
		AppPlatformDownloadTerms mDownloadTerms;
		/// <summary>
		/// Game logics keyed by their GameName; AddGameLogic uses Add, so registering two logics
		/// with the same name throws ArgumentException.
		/// </summary>
		Dictionary<string,GameLogicBase> mGameLogics = new Dictionary<string,GameLogicBase>();


		/// <summary>
		/// Raised by RaiseCallPutClickPreProcedure; when nothing is subscribed the raise does
		/// nothing.
		/// </summary>
		public Action OnCallPutClickPreProcedure;

		/// <summary>
		/// Only stores references; every sub-model property stays null until InnerInitialize runs.
		/// </summary>
		public AppMainModel(PrivotiaApplicationBase app,
		                    IPlatformConnection connection,
		                    IAppMainView view,
		                    IAppMainController input
		                    )
		{
			this.App = app;
			this.Connection = connection;
			this.mView = view;
			this.mInput = input;
		}

		public AppPutCallModel AppPutCallModel{
			get;
			private set;
		}
		public SimpleDoubleUpModel SimpleDoubleupModel{
			get;
			private set;
		}
		public AppSimpleRolloverModel SimpleRolloverModel{
			get;
			private set;
		}

		public AppTakePositionConfirmation TakePositionModel{
			get;
			private set;
		}

		public AppPositionDataModel PositionDataModel{
			get;
			private set;
		}
		
		public AppFavoriteAssetModel MainFavoriteAssetModel{
			get;
			private set;
		}

		public IPlatformConnection Connection{
			get;
			private set;
		}
		
		public PrivotiaApplicationBase App{
			get;
			private set;
		}

		public AppSimpleSellModel SellModel{
			get;
			private set;
		}



		public AppBinaryGame BinaryGameModel{
			get;
			private set;
		}
		public AppForexGame ForexGameModel{
			get;
			private set;
		}
		
		public AppLongTermGame LongTermGameModel{
			get;
			private set;
		}
		
		
		public AppPairsGame PairsGameModel{
			get;
			private set;
		}
		
		public App60SecondGame SixtySecondGameModel{
			get;
			private set;
		}

		public AppGameSelectionModelBase GameSelectionModel{
			get;
			private set;
		}



		public AppGraphDataModel GraphDataModel{
			get;
			private set;
		}

		public AppAssetSelectionModelBase AssetSelectionModel{
			get;
			private set;
		}

		public AppUserModel UserModel{
			get;
			private set;
		}

		public AppConncetionQualityModel QualityModel{
			get;
			private set;
		}







		public AppGameBankingModel BankingModel {
			get;
			private set;
		}



		public AppMyAccountModel MyAccountModel{
			get;
			private set;
		}


		public AppSyndicationReaderModel SyndicationReaderModel{
			get;
			private set;
		}

		public AppLanguageModel LangaugeModel{
			get;
			private set;
		}


		public AppScreenPermissionModel ScreenPermission{
			get;
			private set;
		}

		public AppPlatformMobileTerms NativeTerms{
			// Caches App.NativeTerms.mobileApps on first read; if that value is null the ??
			// retries on each read, and once cached, later changes to App.NativeTerms are not
			// seen.
			get{ return mTerms ?? ( mTerms = this.App.NativeTerms.mobileApps );}
		}


		public Nullable<decimal> Balance{
			get{
				// Balance is null when the connection has no streaming-assets snapshot yet.
				if(this.Connection.StreamingAssets == null)
					return null;
				return this.Connection.StreamingAssets.Balance;
			}
		}

		public AppPlatfromCustomerSpecificData CustomerSpecificData{
			get{
				AppPlatformCustomerData customerData = this.Connection.CustomerData;
				// Returns the first customer record, or null when any level of the customer data
				// is missing or the customers array is empty.
				if(customerData == null || customerData.data == null || customerData.data.customers == null)
					return null;
				if(customerData.data.customers.Length <= 0)
					return null;

				return customerData.data.customers[0];
			}
		}





		public AppPlatformCustomerData CustomerData{
			get{
				return this.Connection.CustomerData;
			}
		}




		public IAppConfig Config{
			get{ return this.App.Config;}
		}




		public IEnumerable<string> SupportedGames{
			// Names registered by AddGameLogics; empty before InnerInitialize.
			get{ return mGameLogics.Keys;}
		}

		/// <summary>
		/// Pending expired-rate requests mapped to the caller's callback; an entry is added per
		/// request and removed when its result arrives.
		/// </summary>
		private Dictionary<GetExpiredRatesAction,Action<ExpiredRatesEventArgs>> mExpiredRatesActinos 
			= new Dictionary<GetExpiredRatesAction, Action<ExpiredRatesEventArgs>>();



		/// <summary>
		/// The callback is recorded before TakeAction so a completion raised during TakeAction
		/// still finds it; the action is returned as an opaque handle.
		/// </summary>
		public object GetExpiredRates(int from,int limit,Nullable<DateTime> date, Nullable<int> assetId, Action<ExpiredRatesEventArgs> callback){
			GetExpiredRatesAction act = new GetExpiredRatesAction(
				from,
				limit,
				assetId,
				date,
				ExpiredRatesFinished,
				this.Connection 
				);
			mExpiredRatesActinos.Add(act,callback);
			this.Connection.TakeAction(act);
			return act;
		}

		public void RaiseCallPutClickPreProcedure(){
			if(this.OnCallPutClickPreProcedure != null)
				OnCallPutClickPreProcedure();
		}

		private void ExpiredRatesFinished(ExpiredRatesEventArgs args){
			Action<ExpiredRatesEventArgs> action;
			// Results for actions not in the table are dropped, and removing the entry means each
			// callback fires at most once.
			if(! mExpiredRatesActinos.TryGetValue(args.Action,out action))
				return;
			mExpiredRatesActinos.Remove(args.Action);

			// FilterExpiredRates is an iterator, so the filtering runs only when the callback
			// enumerates args.Data, and it reads args.Result again on every enumeration.
			args.Data = this.FilterExpiredRates(args);

			if(action != null)
				action(args);
		}

		/// <summary>
		/// Yields nothing when the request failed or returned no data, and skips null entries and
		/// those whose IsValid is false.
		/// </summary>
		private IEnumerable<AppExpiredRatesInnerObject> FilterExpiredRates(ExpiredRatesEventArgs args){
			if(args.Error != null || args.Result == null || args.Result.InnerData == null)
				yield break;
			if(args.Result.InnerData == null)
				yield break;
			foreach(AppExpiredRatesInnerObject rate in args.Result.InnerData){
				if(rate == null)
					continue;
				if(! rate.IsValid())
					continue;

				yield return rate;
			}
		}




		public AppPlatformDownloadTerms NativeTermsDownload{
			// Same lazy caching as NativeTerms, for App.NativeTerms.downloadApp.
			get{ return mDownloadTerms ?? ( mDownloadTerms = this.App.NativeTerms.downloadApp ); }
		}



		public virtual void ShowNotification(string type,string term){
			// The type and term are set before Open so the notification opens with its new
			// content.
			this.mView.GenralNotification.Set(type,term);
			this.mView.GenralNotification.Open();
		}

		public AppPlatformAssetData GetAssetById(int id)
		{
			AppPlatformAssetEntry entry = this.Connection.GetAssetDataById(id);
			// Null when the connection has no entry for the id.
			return (entry != null) ? entry.AssetData : null;
		}

		/// <summary>
		/// Iterator: yields nothing for a null or unregistered game id, otherwise the game's open
		/// positions at the time of enumeration.
		/// </summary>
		public IEnumerable<AppPlatformPositionBase> GetPositionsByGameId(string GameId){
			GameLogicBase logic = GetGameLogic(GameId);
			if(logic == null)
				yield break;
			foreach(AppPlatformPositionBase pos in logic.PositionFilter.OpenPositions){
				yield return pos;
			}
		}

		/// <summary>
		/// counts positions by all games
		/// </summary>
		/// <returns></returns>
		public int CountOpenPositions(){
			// Sums open positions across all registered games; for example 2 open binary and 3
			// open pairs positions give 5.
			int count = 0;
			foreach(GameLogicBase logic in this.GameModels){
				if(logic == null)
				  continue;
				foreach(AppPlatformPositionBase pos in logic.PositionFilter.OpenPositions){
					count ++;
				}
			}
			return count;
		}


		public AppPlatformOptionBase GetOptionByOptionId (string gameName, string optionId)
		{
			GameLogicBase gameLogic = GetGameLogic(gameName);
			// Null for an unknown game; otherwise the game's OptionFilter resolves the id.
			return ( gameLogic == null) ? null : gameLogic.OptionFilter.OptionById(optionId);
		}
		public IEnumerable<AppPresentableData> GetDataFromPosition(AppPlatformPositionBase pos){
			// The position's own GameId picks the logic; pos itself must not be null, and an
			// unregistered game yields an empty array.
			GameLogicBase logic = GetGameLogic(pos.GameId);
			if(logic == null)
				return new AppPresentableData[0];
			return logic.PresentableDataFromPosition(pos);
		}

		public IEnumerable<GameLogicBase> GameModels{
			get{
				return mGameLogics.Values;
			}
		}
		
		public GameLogicBase GetGameLogic(string gameName){
			// A Dictionary lookup with a null key throws, so a null name is answered with null
			// first; unknown names also return null.
			if(gameName == null)
				return null;
			GameLogicBase logic;
			if(! mGameLogics.TryGetValue(gameName,out logic))
				return null;
			return logic;
		}


		public void OnApplicationPause (bool pause)
		{
			this.Connection.ApplicationPause(pause);
		}

		protected void AddGameLogic(GameLogicBase logic){
			mGameLogics.Add (logic.GameName,logic);
		}
		
		/// <summary>
		/// Creates the four games, stores each in its typed property and registers it; virtual, so
		/// a subclass can register a different set.
		/// </summary>
		public virtual void AddGameLogics(){
			AddGameLogic(this.BinaryGameModel = new AppBinaryGame(this));
			AddGameLogic(this.LongTermGameModel = new AppLongTermGame(this));
			AddGameLogic (this.PairsGameModel = new AppPairsGame (this));
			AddGameLogic (this.SixtySecondGameModel = new App60SecondGame (this));
		}



		/// <summary>
		/// The Create methods are virtual factories, each called once from InnerInitialize; several
		/// of them hand the matching view and input from mView and mInput to the new model.
		/// </summary>
		protected virtual AppScreenPermissionModel CreateScreenPermmisionModel(){
			return new AppScreenPermissionModel(this);
		}

		protected virtual AppAssetSelectionModelBase CreateAssetSelectionModel(){
			return new AppSingleAssetSelectionModel(this,this.mView.AssetSelectionView,this.mInput.AssetSelectionInput);
		}

		protected virtual AppMyAccountModel CreateMyAccountModel(){
			return new AppMyAccountModel(this,this.mView.PasswordChange);
		}

		protected virtual AppSyndicationReaderModel CreateSyndicationModel(){
			return new AppSyndicationReaderModel(this);
		}

		protected virtual AppGameBankingModel CreateBankingModel(){
			return new AppGameBankingModel(this);
		}

		protected virtual AppGraphDataModel CreateGraphDataModel(){
			return new AppGraphDataModel(this);
		}
		protected virtual AppFavoriteAssetModel CreateFavoriteAssetModel(){
			// The favourites model is created locally under the name "main".
			return new LocalFavoriteAssetModel(this,"main");
		}



		protected virtual AppGameSelectionModelBase CreateSelectionModel(){
			return new AppSingleGameSelectionModel(this,this.mInput.GameSelectionInput,this.mView.GameSelectionView);
		}


		protected virtual AppLanguageModel CreateLangaugeModel(){
			return new AppLanguageModel(this);
		}

		protected virtual AppTakePositionConfirmation CreateTakePositionModel(){
			return new AppTakePositionConfirmation(this);
		}

		protected virtual AppPositionDataModel CreatePositionDataModel(){
			return new AppPositionDataModel(this,this.mView.PositionDataView,this.mInput.PositionDataInput);
		}

		protected virtual AppSimpleSellModel CreateSimpleSellModel(){
			return new AppSimpleSellModel(this,this.mView.SellView,this.mInput.SellViewInput);
		}

		protected virtual AppSimpleRolloverModel CreateRolloverModel(){
			return new AppSimpleRolloverModel(this,this.mView.RolloverView,this.mInput.RolloverViewInput);
		}

		protected virtual SimpleDoubleUpModel CreateSimpleDoubleUpModel(){
			return new SimpleDoubleUpModel(this,this.mView.DoubleUpView,this.mInput.DoubleupInput);
		}

		protected virtual AppUserModel CreateLoginModel(){
			return new AppUserModel(this,mView.LoginView,this.mInput.Login);
		}

		protected virtual AppConncetionQualityModel CreateConnectionQualityModel(){
			return new AppConncetionQualityModel(this);
		}


		

		
		/// <summary>
		/// Models are created in this fixed order, so a subclass factory that reads another
		/// sub-model through this object sees only the ones assigned above it.
		/// </summary>
		public override void InnerInitialize(){
			this.MainFavoriteAssetModel = this.CreateFavoriteAssetModel();


			this.AssetSelectionModel = this.CreateAssetSelectionModel();

			this.GameSelectionModel = this.CreateSelectionModel();

			this.GraphDataModel = this.CreateGraphDataModel();
			this.TakePositionModel = this.CreateTakePositionModel();


			this.PositionDataModel = this.CreatePositionDataModel();


			this.AppPutCallModel = new AppPutCallModel(this);

			this.SellModel = this.CreateSimpleSellModel();

			this.SimpleRolloverModel = this.CreateRolloverModel();

			this.SimpleDoubleupModel = this.CreateSimpleDoubleUpModel();




			this.BankingModel = CreateBankingModel();


			this.LangaugeModel = this.CreateLangaugeModel();
			this.UserModel = this.CreateLoginModel();

			this.MyAccountModel = this.CreateMyAccountModel();

			this.SyndicationReaderModel = this.CreateSyndicationModel();

			this.QualityModel = this.CreateConnectionQualityModel();

			this.ScreenPermission = this.CreateScreenPermmisionModel();



			// Game logics come after all sub-models; each one receives the connection and is then
			// registered with it.
			this.AddGameLogics();
			foreach(GameLogicBase logic in mGameLogics.Values){


				logic.SetConnection(this.Connection);
				this.Connection.RegisterGameLogic(logic);
			}





		}

		public IPlatformTime Time{
			get{
				return this.Connection.Time;
			}
		}

		/// <summary>
		/// Calls Update on each registered game logic, in dictionary order.
		/// </summary>
		public override void UpdateDerived(){
			foreach(GameLogicBase logic in mGameLogics.Values){
				logic.Update();
			}

		}

		public void OnEnd(){
			this.Connection.ApplicationQuit();

		}
		public string FormatCurrency(decimal currency,string currencyName){
			return Connection.FormatCurrency (currency,currencyName);
		}

		public string FormatCurrency(decimal currency){
			// Passes a null currency name to the connection's formatter.
			return Connection.FormatCurrency (currency,null);
		}

		public string GetNewCaptcahUrl(){
			string baseUrl = 	Connection.GetBaseUrl("Captcha");
			// The Captcha template from the connection is filled with the API base URL, the
			// session id and the current UTC Unix timestamp, so the URL changes over time.
			return string.Format(baseUrl,Connection.ApiBaseUrl,
			                     Connection.SessionID,
			                     GameCommon.DateTimeToUnixTimeStamp(DateTime.UtcNow));
		}



		public string GetAssetDrawable(int id,int size){
			// For example, id 12 gives "asset_flags/12.png", which is then resolved as a skin
			// drawable.
			string fileName = "asset_flags/" + id + ".png";
			return GetSkinDrawable(fileName);
		}

		public string GetSkinDrawable(string name){

			string baseUrl = 	Connection.GetBaseUrl("Skin");
			
			// The Skin template is filled with the API base URL, the current skin for the
			// connection's language and the name.
			string url = 
				string.Format(baseUrl,
				              Connection.ApiBaseUrl,
				              App.Config.GetCurrentSkin(this.Connection.CurrentLanguage),
				              name
				              );

			// Slashes in the name become underscores, so "asset_flags/12.png" is passed as
			// "asset_flags_12.png".
			return GamePersistantData.CreateDonwloadDrawableUrl(name.Replace('/','_'),url);


		}



		public string GetLabelBackgroundName(){
			// These three methods return resource names from App.Resources, not URLs.
			return this.App.Resources.LabelBackground.Name;
		}

		public string GetSideLogoDrawable(){
			return this.App.Resources.LabelSideLogo.Name;
		}
		public string GetLabelLogoDrawable(){
			return this.App.Resources.LabelAccountLogo.Name;
		}

	}
}
