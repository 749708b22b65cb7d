/*
 * Keeps one socket.io connection to a list of streamer URLs and fans out live rates, a customer
 * balance and server time. Assets register through AddListener, which creates a per-asset
 * AssetTrack and subscribes to its feed id; SocketMessage parses "update" events into each track,
 * which forwards points to its still-living listeners. Subscribed ids are kept in mActive and sent
 * again whenever the socket opens. Update must be called each frame: it pumps the client and, five
 * seconds after a failure, reconnects with the next URL in turn.
 */
using System;
using System.Collections.Generic;
using SocketIOClient;
using System.Linq;
 
using LitJson;
using UnityEngine;
using System.Collections;

namespace AssemblyCSharp
{
    public class GameStreamingAssetManager
    {
        private Client mClient;
        public event Action TimeUpdated;

        private int mCurrentAttempt;
        string[] mStreamerUrl;
        DateTime? mLastAttemptTime;
        PrivotiaApplicationBase mGame;
        bool mOpened;
        string mLabelName;
        string mCustomerId;
        IPlatformTime mTime;

 

        /// <summary>
        /// Shared state for one feed id: the latest rate and time, weak references to listening
        /// assets, and a bounded history of points kept while it is cached.
        /// </summary>
        class AssetTrack : ICurrentRate
        {
            decimal? mCurrentRate;
            DateTime mLastUpdateTime;
            public int AssetId;
            public string AssetString;
            public List<WeakReference> mListeners = new List<WeakReference>();


            ConcurrentQueue<GraphPoint> mHistory = new ConcurrentQueue<GraphPoint>();

            public void ResetRate()
            {
                mCurrentRate = null;
            }

            object Lock = new object();
             
			public  void EnsureRate(decimal rate, DateTime time)
            {
                // Accepts only a strictly newer time, or any time while the rate is unset; older
                // or equal times are dropped. Unlike AddPoint, it does not add to the history.
                if (time > mLastUpdateTime || mCurrentRate == null)
                {
                    mLastUpdateTime = time;
                    mCurrentRate = rate;
                    foreach (WeakReference listener in mListeners)
                    {
                        // Dead references are skipped here but stay in the list until
                        // RemoveListener clears them.
                        if (listener.IsAlive)
                        {
                            (listener.Target as GameStreamingAsset).AddPoint(rate, time);
                        }
                    }

                }
            }

             
			public void AddPoint(GraphPoint point, int maxHistory)
            {
                // Always overwrites the rate and time, whatever the point's time.
                mLastUpdateTime = point.Time;
                mCurrentRate = point.Rate;
                mHistory.Enqueue(point);
                // Keeps at most maxHistory points: with the manager's 50, the 51st point pushes
                // out the oldest.
                if (mHistory.Count > maxHistory)
                {
                    GraphPoint nolonger;
                    mHistory.TryDequeue(out nolonger);
                }

                foreach (WeakReference listener in mListeners)
                {
                    if (listener.IsAlive)
                    {
                        (listener.Target as GameStreamingAsset).AddPoint(point.Rate, point.Time);
                    }
                }
            }

             
			public decimal? CurrentRate
            {
                get
                {
                    return mCurrentRate;
                }
            }
             
			int mCaching = 0;
            
			public void Cache()
            {
                // Counts pending history reads; each GetHistory call made while it is above zero
                // takes one back.
                mCaching++;
            }

             
			public bool IsActive
            {
                get
                {
                    // A track stays active while it has any listener entry, dead ones included, or
                    // pending cache reads.
                    if (mListeners.Count > 0)
                        return true;
                    return mCaching > 0;
                }
            }

            public List<GraphPoint> GetHistory()
            {
                List<GraphPoint> res = new List<GraphPoint>();
                // Without pending cache reads it returns an empty list and leaves the history
                // alone.
                if (mCaching == 0)
                    return res;
                lock (Lock)
                {
                    GraphPoint point;
                    while (mHistory.TryDequeue(out point))
                    {
                        res.Add(point);
                    }
                    mCaching--;
                    // The drained points are put back only if someone still needs them: with
                    // mCaching at 1 and no listeners, the call returns the points and leaves the
                    // history empty.
                    if (mCaching > 0 || mListeners.Count > 0)
                        foreach (GraphPoint kept in res)
                        {
                            mHistory.Enqueue(kept);
                        }
                }
                return res;
            }
        }

        /// <summary>
        /// Each track keeps up to this many recent points.
        /// </summary>
        private int mHistoryMaxSize = 50;
        /// <summary>
        /// Tracks keyed by the asset's string id, the same key the streamer uses in update
        /// payloads.
        /// </summary>
        Dictionary<string, AssetTrack> mAssetTracks = new Dictionary<string,AssetTrack>();

        /// <summary>
        /// Ids to subscribe to; RequestAssset adds, RemoveAsset drops, and SocketOpened re-sends
        /// the whole list.
        /// </summary>
        List<string> mActive = new List<string>();


        private string mCurrentBalanceString = null;
        
        private string mAssetFormat = "feed_asset_{0}_{1}_{2}";
        private string mNoOptionAssetFormat = "feed_asset_{0}";
        
		/// <summary>
		/// Guards mActive and the open flag between requests and the socket open and close
		/// handlers.
		/// </summary>
		private object mLock = new object();



        public GameStreamingAssetManager(PrivotiaApplicationBase game, string[] streamerUrl,IPlatformTime time)
        {
            mTime = time;
             
			mStreamerUrl = streamerUrl;
            mGame = game;
        }

        public void SetLabelName(string labelName)
        {
            mLabelName = labelName;
        }

        public void SetBalanceSource(string labelName, int customerId)
        {
            // Same label and customer: nothing to change.
            if(labelName == mLabelName && customerId.ToString() == mCustomerId)
                return;
            if (mCurrentBalanceString != null)
            {
                // Unsubscribes the old balance feed before switching.
                RemoveAsset(mCurrentBalanceString);
            }
            // A null label clears the balance source, so Balance returns null.
            if (labelName == null)
            {
                mCurrentBalanceString = null;
                mBalance = null;
                mCustomerId = null;
                return;
            }
            mCustomerId = customerId.ToString();
            mLabelName = labelName;
            // Feed id for the balance, e.g. label L and customer 42 give customerBalance_L_42.
            mCurrentBalanceString = "customerBalance_" + mLabelName + "_" + mCustomerId; 
            RequestAssset(mCurrentBalanceString);

        }
          
		#region NotifyIncomeAsset
        public void NotifyAssetCache(string id, decimal rate, DateTime time)
        {
            AssetTrack track = null;
            // Rates for ids with no track are ignored.
            if (!mAssetTracks.TryGetValue(id, out track))
                return;

            track.EnsureRate(rate, time);

        }


        decimal? mBalance = null;
         
		public decimal? Balance
        {
            get
            {
                // Null whenever no balance source is set, even if an old value is still held.
                if (mCurrentBalanceString == null)
                    return null;
                return mBalance;
            }
        }

        public void ClearFactory()
        {
        }

         
		public PrivotiaApplicationBase Game
        {
             
			get
            {
                return mGame;
            }
        }


        public void Update()
        {
            if (mClient != null)
                mClient.Update();
            if (mLastAttemptTime != null)
            {
                // A failed attempt waits over five seconds before Start tries again; clearing the
                // time first keeps one retry per failure.
                if (DateTime.UtcNow.Subtract(mLastAttemptTime.Value).TotalSeconds > 5)
                {
                    mLastAttemptTime = null;
                    Start();
                }
            }
        }

        public GameStreamingAsset Create(int assetId, string asset_string, string tagName)
        {
            // Returns null until a label name has been set by SetLabelName or SetBalanceSource.
            if (mLabelName == null)
                return null;
            GameAssetInfo info = new GameAssetInfo(assetId, asset_string, null, tagName);
            return new GameStreamAssetEntry(info, this);
             
        }
        
		public void Start()
        {
            mGame.StartCoroutine( StartInternal() );
        }

        string fixUrl(string urlstr)
        {
            if (urlstr.StartsWith("//"))
                urlstr = "http:" + urlstr;
            return urlstr;
        }

        IEnumerator StartInternal()
        {
            GameLogger.DebugLog("streamer attempt");
            Uri url = null;
            // mStreamerUrl must hold at least one URL, as the index here and the modulo below both
            // rely on it.
            string urlstr = fixUrl( mStreamerUrl[mCurrentAttempt] );
            GameLogger.DebugLog("streamer url", urlstr);
            try
            {
                url = new Uri( urlstr );
            }
            catch
            {
                GameLogger.ErrorLog("Streamer Error : " + mStreamerUrl[mCurrentAttempt]);
                url = null;
            }
            if(url == null)
            { 
                GameLogger.ErrorLog("Streamer Error");
                // Retried like a socket error, with the next URL.
                mLastAttemptTime = DateTime.UtcNow;
                // Moves round the list, e.g. with three URLs index 2 goes back to 0.
                mCurrentAttempt = (mCurrentAttempt + 1) % mStreamerUrl.Length;
                yield break;
            }
          
            // An older client is closed before a new one replaces it.
            if (mClient != null)
            {
                mClient.Close();
                mClient = null;
                GameLogger.ErrorLog("client not null");
                GameLogger.LogSystemInfo();
            }
             
			// Adds the time feed to mActive; with no open client it is only recorded, and
			// SocketOpened sends it with the rest.
			RequestAssset("time");

            mClient = new Client(urlstr);

            mClient.Opened += SocketOpened;
            mClient.SocketConnectionClosed += SocketClosed;
             
			mClient.Message += this.SocketMessage;
            mClient.Error += SocketError;

            mClient.SocketConnectionClosed += SocketClosed;
            // Subscriptions go out from SocketOpened, and errors lead to SocketError, which
            // schedules the retry.
            mClient.Connect();
            yield break;
        }

        private void SocketError(object sender, ErrorEventArgs args)
        {
            if (args.Message != null)
                GameLogger.ErrorLog("Streamer Error " + args.Message);
            else
                GameLogger.ErrorLog("Streamer Error ");
            if (args.Exception != null)
            {
                GameLogger.ErrorLog(args.Exception.ToString());

            }

            mClient.Close();
            mClient.Dispose();
            mClient = null;

            // Records the failure time for Update's five-second retry and moves on to the next
            // URL.
            mLastAttemptTime = DateTime.UtcNow;
            mCurrentAttempt = (mCurrentAttempt + 1) % mStreamerUrl.Length;
        }
         
		public bool End()
        {
             
			if (mClient != null)
            {
                // Exceptions from closing are swallowed; true only means a client was there.
                try
                {
                    mClient.Close();
                    mClient.Dispose();
                    mClient = null;
                }
                catch
                {
                    
                }
                return true;
            }
            else
                return false;
        }
#endregion

        private AssetTrack GetAssetTrack(GameStreamingAsset asset)
        {
            AssetTrack track = null;

            // The first listener for an id creates its track and subscribes to the feed.
            if (!mAssetTracks.TryGetValue(asset.AssetId, out track))
            {
                track = new AssetTrack();
                track.AssetId = asset.AssetIntId;
                track.AssetString = asset.AssetId;
                mAssetTracks.Add(asset.AssetId, track);

                RequestAssset(asset.AssetId);
            }

            return track;
        }

         
		public ICurrentRate AddListener(GameStreamingAsset asset)
        {
            AssetTrack track = GetAssetTrack(asset);

            // Held weakly, so the track does not keep the asset alive; the track is returned as
            // the asset's rate source.
            track.mListeners.Add(new WeakReference(asset));

            return track;
        }
         
		/// <summary>
		/// Removes this asset's entry and the dead references before it. The track stays even when
		/// it has no listeners left.
		/// </summary>
		public void RemoveListener(GameStreamingAsset asset)
        {
            AssetTrack track = null;
            if (!mAssetTracks.TryGetValue(asset.AssetId, out track))
                return;
            for (int i = 0; i < track.mListeners.Count; i++)
            {
                if (!track.mListeners[i].IsAlive)
                {
                    // Stepping i back after RemoveAt keeps the loop on the entry that moved into
                    // slot i, e.g. removing a dead entry at 0 then checks the former entry 1 at 0.
                    track.mListeners.RemoveAt(i--);
                }
                else if (object.ReferenceEquals(track.mListeners[i].Target, asset))
                {
                    track.mListeners.RemoveAt(i);
                    break;
                }
            }
        }
  		
        void  SocketMessage(object sender, MessageEventArgs e)
        { 
			if (LogManager.ShouldLogStreamer && e.Message != null)
            {
                if (e.Message.Event != null)
                    GameLogger.DebugLog(e.Message.Event);
                if (e.Message.MessageText != null)
                    GameLogger.DebugLog(e.Message.MessageText);
            }
			// Only update events are handled; each argument maps feed ids to payloads, and each id
			// is treated as a tracked asset, the balance feed, or the time feed.
			if (e.Message != null && e != null && e.Message.Event == "update")                  
			{
                foreach (var arg in e.Message.Json.args)
                {
                    IDictionary<string, JsonData> feeds = ((JsonData)arg).AsDictionary();
                    foreach (KeyValuePair<string, JsonData> feed in feeds)
                    {
						if (mAssetTracks.ContainsKey(feed.Key))
                        {
                            AssetTrack track = mAssetTracks[feed.Key];
                            IDictionary<string, JsonData> payload = feed.Value.AsDictionary();
                            bool useLastUpdated = true;
                            // Ids containing forex, in any case, are stamped with platform time;
                            // all others need a lastUpdated field.
                            if (feed.Key.ToLower().Contains("forex"))
                                useLastUpdated = false;
                            bool hasPricingRate = payload.Keys.Contains("pricingRate");
                             
							bool hasRate = payload.Keys.Contains("rate");
                             
							if (hasRate || hasPricingRate)
                            {
                                if (!useLastUpdated || payload.Keys.Contains("lastUpdated"))
                                {
                                    TimeMeasurement.StreamerMessaged(track.AssetString);
                                    decimal rate;
                                    // pricingRate wins when both rate fields are present.
                                    string rateKey = "pricingRate";
                                    if (!hasPricingRate)
                                    {
                                        GameLogger.ErrorLog("take rate");
                                        rateKey = "rate";
                                    }
                                    
                                    if (Decimal.TryParse((string)payload[rateKey], out rate))
                                    {
                                        DateTime pointTime = mTime.UtcNow;
                                        if (useLastUpdated)
                                        {
                                            // lastUpdated holds only a time of day, set onto the
                                            // current UTC date from mTime, e.g. 9:5:7 becomes
                                            // 09:05:07 today.
                                            DateTime lastUpdated = DateTime.SpecifyKind(DateTime.ParseExact((string)payload["lastUpdated"], "H:m:s", null), DateTimeKind.Utc);
                                            pointTime = new DateTime(pointTime.Year, pointTime.Month, pointTime.Day, lastUpdated.Hour, lastUpdated.Minute, lastUpdated.Second, DateTimeKind.Utc);
                                        }
                                     
					 

                                        // A track with no listeners and no pending cache reads is
                                        // unsubscribed and dropped, and this point is discarded.
                                        if (!track.IsActive)
                                        {
                                            track.ResetRate();
                                            RemoveAsset(track.AssetString);
                                            mAssetTracks.Remove(track.AssetString);

                                        }
                                        else
                                            track.AddPoint(new GraphPoint(rate, pointTime), mHistoryMaxSize);
                                    }
                                }
                            }
                        }
                        else if (mCurrentBalanceString != null && feed.Key.ToLower() == mCurrentBalanceString.ToLower())
                        {
                            // The balance feed matches its id regardless of case.
                            IDictionary<string, JsonData> balancePayload = feed.Value.AsDictionary();
                            if (balancePayload.Keys.Contains("balance"))
                            {
                                TimeMeasurement.StreamerMessaged(feed.Key);
                                decimal balance;
                                // An unparsable balance keeps the last value.
                                if (Decimal.TryParse((string)balancePayload["balance"], out balance))
                                {
                                    mBalance = balance;
                                }
                                else
                                {
                                    GameLogger.DebugLog("balance parse error");
                                }
                            }
                        }
                        else
                        {
                            long unixSeconds;
                            // The time feed is a string of Unix seconds; it sets UnixTimeStamp and
                            // then raises TimeUpdated.
                            if (feed.Key.ToLower() == "time" && feed.Value.IsString && long.TryParse((string)feed.Value, out unixSeconds))
                            {
                                UnixTimeStamp = unixSeconds;
                                if (TimeUpdated != null)
                                    TimeUpdated();
                            }
                        }
                    }
                }

            }
        }
 
        private void RequestAssset(string id)
        {
            lock (mLock)
            {
                // Emits now only on an open, connected client; either way the id is recorded so
                // SocketOpened can send it later.
                if (mClient != null && mOpened && mClient.IsConnected)
                {
                    GameLogger.DebugLog("Emit " + id);
                    mClient.Emit("add", new string[] { id });
                    TimeMeasurement.AddAssetToStreamingDictionary(id, DateTime.UtcNow.Ticks);
                }
                // mActive holds each id once.
                if (!mActive.Contains(id))
                    mActive.Add(id);
            }
                 
        }
        private void RemoveAsset(string id )
        {
             
			// Emits remove only while connected; the id leaves mActive either way, so it is not
			// re-sent on the next open.
			if(mClient != null && mClient.IsConnected)
            {
                 
				if ( LogManager.ShouldLogStreamer )
                    GameLogger.DebugLog("asset unsubscribed " + id);
 
				mClient.Emit("remove", new string[] { id });
                TimeMeasurement.RemoveAssetFromStreamingDictionary(id);
            }
            mActive.Remove(id);
        }

         
        void SocketClosed(object sender, EventArgs e)
        {
            lock (mLock)
            {
                // Clearing the flag makes RequestAssset only record ids until the next open.
                mOpened = false;
            }
        }
         
        void SocketOpened(object sender, EventArgs e)
        {
            mOpened = true;
            GameLogger.Log("Add Enter");
            lock (mLock)
            {
                if (LogManager.ShouldLogStreamer)
                {
                    for (int i = 0; i < mActive.Count; i++)
                        GameLogger.DebugLog("Emit" + mActive[i]);
                }
                // Re-sends every recorded id in one add, which restores subscriptions after a
                // reconnect.
                if (mActive.Count > 0)
                    mClient.Emit("add", mActive.ToArray());
            }
        }

         
		/// <summary>
		/// Server time in seconds since the Unix epoch, from the last time feed message; 0 before
		/// one arrives.
		/// </summary>
		public long UnixTimeStamp
        {
            get;
            private set;
        }
    }
}
