// Stand-in for the trading platform's servers: the platform's in-memory state and its rules,
// built from the seed data file. Every public method runs under one lock; the HTTP routes and
// the streamer call in from their threads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace PlatformServer
{
	public partial class Platform
	{
		public const string DateFormat = "yyyy-MM-dd HH:mm:ss";
		/// <summary>A session unused this long is dropped; its next request gets "sessionLost".</summary>
		public const int SessionIdleSeconds = 30 * 60;
		/// <summary>Seconds after taking a position during which it may still be cancelled.</summary>
		public const int CancelWindowSeconds = 15;

		readonly object mLock = new object();
		JsonObject mSeed;
		Market mMarket;
		Random mRandom;
		string mLabel;
		Dictionary<int, JsonObject> mAssets = new Dictionary<int, JsonObject>();
		List<OptionSchedule> mSchedules = new List<OptionSchedule>();
		Dictionary<long, Option> mOptions = new Dictionary<long, Option>();
		Dictionary<string, long> mOptionKeys = new Dictionary<string, long>();
		Dictionary<long, Customer> mCustomers = new Dictionary<long, Customer>();
		Dictionary<string, Session> mSessions = new Dictionary<string, Session>();
		List<Position> mPositions = new List<Position>();
		long mNextOptionId = 1000;
		long mNextPositionId = 50000;
		long mNextTransactionId = 700000;
		long mNextCustomerId;
		int mNextFundId = 1;

		public Platform()
		{
			mSeed = (JsonObject)JsonNode.Parse(ReadResource("PlatformServer.seed.json"));
			int seed = (int)mSeed["randomSeed"];
			mRandom = new Random();
			mLabel = (string)mSeed["label"];
			foreach (JsonNode asset in mSeed["assets"].AsArray())
				mAssets[(int)asset["id"]] = (JsonObject)asset;
			foreach (JsonNode node in mSeed["optionSchedules"].AsArray())
			{
				OptionSchedule schedule = new OptionSchedule();
				schedule.Game = (string)node["game"];
				schedule.Assets = node["assets"].AsArray().Select(a => (int)a).ToArray();
				schedule.IntervalMinutes = (int)node["intervalMinutes"];
				schedule.Count = (int)node["count"];
				schedule.Profit = (int)node["profit"];
				schedule.Loss = (int)node["loss"];
				schedule.NoPositionTimeMinutes = (int)node["noPositionTimeMinutes"];
				schedule.MaxBuyOutTimeMinutes = (int)node["maxBuyOutTimeMinutes"];
				schedule.NoRolloverTimeMinutes = (int)node["noRolloverTimeMinutes"];
				schedule.MinAmount = (decimal)node["minAmount"];
				schedule.MaxAmount = (decimal)node["maxAmount"];
				mSchedules.Add(schedule);
			}
			foreach (JsonNode node in mSeed["customers"].AsArray())
			{
				Customer customer = new Customer();
				customer.Id = (long)node["id"];
				customer.Email = (string)node["email"];
				customer.Password = (string)node["password"];
				customer.FirstName = (string)node["FirstName"];
				customer.LastName = (string)node["LastName"];
				customer.Phone = (string)node["Phone"];
				customer.Country = (string)node["Country"];
				customer.Currency = (string)node["currency"];
				customer.Balance = (decimal)node["balance"];
				customer.RegulationStatus = (string)node["regulationStatus"];
				foreach (KeyValuePair<string, JsonNode> flag in node["abuseCancel"].AsObject())
					customer.AbuseCancel[flag.Key] = (bool)flag.Value;
				foreach (JsonNode cardNode in node["creditCards"].AsArray())
				{
					Card card = new Card();
					card.FundId = (int)cardNode["fundId"];
					card.CardType = (int)cardNode["cardType"];
					card.CardNum = (string)cardNode["cardNum"];
					card.ExpMonth = (int)cardNode["ExpMonth"];
					card.ExpYear = (string)cardNode["ExpYear"];
					card.FirstName = (string)cardNode["FirstName"];
					card.LastName = (string)cardNode["LastName"];
					card.Country = customer.Country;
					customer.Cards.Add(card);
					mNextFundId = Math.Max(mNextFundId, card.FundId + 1);
				}
				mCustomers[customer.Id] = customer;
				mNextCustomerId = Math.Max(mNextCustomerId, customer.Id + 1);
			}
			long now = Now();
			mMarket = new Market(mSeed["assets"].AsArray(), seed, now);
			// The options of the made-up past are listed too, so expired rates exist from the start.
			for (long past = now - Market.PrehistorySeconds; past <= now; past += 60)
				EnsureOptions(past);
		}

		public static string ReadResource(string name)
		{
			using (Stream stream = typeof(Platform).Assembly.GetManifestResourceStream(name))
			{
				if (stream == null)
					return null;
				using (StreamReader reader = new StreamReader(stream))
					return reader.ReadToEnd();
			}
		}

		public static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		public static string FormatDate(long unixSeconds)
		{
			return DateTimeOffset.FromUnixTimeSeconds(unixSeconds).UtcDateTime.ToString(DateFormat, CultureInfo.InvariantCulture);
		}

		public static string Money(decimal amount)
		{
			return amount.ToString("0.00", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// One step of the clock: rates move up to now, new options are listed and positions whose
		/// expiry has passed are settled.
		/// </summary>
		public void Tick()
		{
			lock (mLock)
			{
				long now = Now();
				mMarket.Tick(now);
				EnsureOptions(now);
				Settle(now);
				foreach (Session session in mSessions.Values.Where(s => now - s.LastSeen > SessionIdleSeconds).ToList())
				{
					Console.WriteLine("session " + session.Id + " dropped after " + SessionIdleSeconds + " s unused");
					mSessions.Remove(session.Id);
				}
			}
		}

		#region sessions

		Session NewSession(string lang)
		{
			byte[] bytes = new byte[12];
			mRandom.NextBytes(bytes);
			Session session = new Session();
			session.Id = Convert.ToHexString(bytes).ToLowerInvariant();
			session.Lang = lang;
			session.LastSeen = Now();
			mSessions[session.Id] = session;
			return session;
		}

		Session FindSession(string id)
		{
			Session session;
			if (id == null || !mSessions.TryGetValue(id, out session))
				return null;
			session.LastSeen = Now();
			return session;
		}

		/// <summary>Sets a key of the label's configuration for the next init replies (tests turn options on).</summary>
		public void SetConfig(string key, JsonNode value)
		{
			lock (mLock)
				mSeed["config"][key] = value;
		}

		/// <summary>
		/// Drops every session (or the one given): the program's next request on it is answered
		/// with "sessionLost".
		/// </summary>
		public int DropSessions(string sessionId)
		{
			lock (mLock)
			{
				int count = 0;
				foreach (string id in mSessions.Keys.ToList())
				{
					if (sessionId == null || id == sessionId)
					{
						mSessions.Remove(id);
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>The captcha code last issued to the session, or null (it is also printed).</summary>
		public string CaptchaOf(string sessionId)
		{
			lock (mLock)
			{
				Session session;
				return mSessions.TryGetValue(sessionId ?? "", out session) ? session.Captcha : null;
			}
		}

		/// <summary>A new random captcha code for the session; null for an unknown session.</summary>
		public string IssueCaptcha(string sessionId)
		{
			lock (mLock)
			{
				Session session = FindSession(sessionId);
				if (session == null)
					return null;
				session.Captcha = mRandom.Next(10000, 100000).ToString(CultureInfo.InvariantCulture);
				Console.WriteLine("captcha for session " + session.Id + ": " + session.Captcha);
				return session.Captcha;
			}
		}

		/// <summary>
		/// True when the typed code is the session's captcha; only a request that succeeds spends it.
		/// </summary>
		bool CaptchaMatches(Session session, string typed)
		{
			return session.Captcha != null && typed != null && typed.Trim() == session.Captcha;
		}

		#endregion

		#region options

		/// <summary>
		/// Lists, for every schedule and asset, the options that end on the next Count multiples of
		/// the schedule's interval; an option opens Count intervals before its end. Sixty-second
		/// rules run in blocks of ruleMinutes; the next block's rule is listed while the current one
		/// runs, so the client moves on to it at the current rule's end.
		/// </summary>
		void EnsureOptions(long now)
		{
			foreach (OptionSchedule schedule in mSchedules)
			{
				long interval = schedule.IntervalMinutes * 60L;
				long firstEnd = (now / interval + 1) * interval;
				for (int k = 0; k < schedule.Count; k++)
				{
					long end = firstEnd + k * interval;
					foreach (int assetId in schedule.Assets)
					{
						Option option = GetOrAddOption(schedule.Game, assetId, end);
						if (option.Schedule == null)
						{
							option.Schedule = schedule;
							option.Start = end - schedule.Count * interval;
							option.Profit = schedule.Profit;
							option.Loss = schedule.Loss;
							option.MinAmount = schedule.MinAmount;
							option.MaxAmount = schedule.MaxAmount;
						}
					}
				}
			}
			JsonNode rules = mSeed["sixtySecondsRules"];
			long block = (int)rules["ruleMinutes"] * 60L;
			long ruleEnd = (now / block + 1) * block;
			for (long end = ruleEnd; end <= ruleEnd + block; end += block)
				foreach (JsonNode asset in rules["assets"].AsArray())
				{
					Option rule = GetOrAddOption("sixtySeconds", (int)asset, end);
					if (rule.Profit == 0)
					{
						rule.Start = end - 2 * block;
						rule.Profit = (int)rules["profit"];
						rule.Loss = (int)rules["loss"];
						rule.MinAmount = (decimal)rules["minAmount"];
						rule.MaxAmount = (decimal)rules["maxAmount"];
					}
				}
		}

		Option GetOrAddOption(string game, int assetId, long end)
		{
			string key = game + "/" + assetId + "/" + end;
			long id;
			if (mOptionKeys.TryGetValue(key, out id))
				return mOptions[id];
			Option option = new Option();
			option.Id = mNextOptionId++;
			option.Game = game;
			option.AssetId = assetId;
			option.End = end;
			mOptions[option.Id] = option;
			mOptionKeys[key] = option.Id;
			return option;
		}

		IEnumerable<Option> ListedOptions(string game, long now)
		{
			return mOptions.Values.Where(o => o.Game == game && o.Start <= now && o.End > now).OrderBy(o => o.End).ThenBy(o => o.AssetId);
		}

		bool IsTrading(int assetId, long time)
		{
			DateTime at = DateTimeOffset.FromUnixTimeSeconds(time).UtcDateTime;
			foreach (JsonNode session in mSeed["tradingTimes"].AsArray())
			{
				if (!session["assets"].AsArray().Any(a => (int)a == assetId))
					continue;
				if (!session["days"].AsArray().Any(d => (int)d == (int)at.DayOfWeek))
					continue;
				TimeSpan open = ParseClock((string)session["open"]);
				TimeSpan close = ParseClock((string)session["close"]);
				if (at.TimeOfDay >= open && at.TimeOfDay < close)
					return true;
			}
			return false;
		}

		static TimeSpan ParseClock(string text)
		{
			string[] parts = text.Split(':');
			return new TimeSpan(int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture), 0);
		}

		#endregion

		#region settlement

		/// <summary>
		/// Settles every open position whose expiry has passed against the rate at its expiry: a
		/// call is in the money above the rate taken, a put below it; in the money pays the stake
		/// plus profit percent, out of the money pays back loss percent, an equal rate pays the
		/// stake back.
		/// </summary>
		void Settle(long now)
		{
			foreach (Position position in mPositions.Where(p => p.IsOpen && p.Expiry <= now))
			{
				decimal end = mMarket.RateAt(position.AssetId, position.Expiry);
				position.ExpiryRate = end;
				position.Closed = position.Expiry;
				int outcome = Outcome(position, end);
				if (outcome > 0)
				{
					position.Status = "won";
					position.Payout = Math.Round(position.Amount * (100 + position.Profit) / 100m, 2);
				}
				else if (outcome < 0)
				{
					position.Status = "lost";
					position.Payout = Math.Round(position.Amount * position.Loss / 100m, 2);
				}
				else
				{
					position.Status = "tie";
					position.Payout = position.Amount;
				}
				mCustomers[position.CustomerId].Balance += position.Payout;
				Console.WriteLine("position " + position.Id + " " + position.Status + " at " + end + " (taken " + position.Rate + "), paid " + Money(position.Payout));
			}
		}

		/// <summary>1 in the money, -1 out of the money, 0 at the rate taken.</summary>
		static int Outcome(Position position, decimal rate)
		{
			int move = Math.Sign(rate - position.Rate);
			return position.Direction == "put" ? -move : move;
		}

		#endregion

		#region streamer

		/// <summary>
		/// The payload of an "update" event for the given feed ids: asset feeds
		/// (feed_asset_&lt;id&gt;) with the rate and its time, balance feeds
		/// (customerBalance_&lt;label&gt;_&lt;customerId&gt;) and the clock ("time"). Unknown ids are
		/// left out. All values are strings.
		/// </summary>
		public JsonObject StreamUpdate(IEnumerable<string> feedIds)
		{
			lock (mLock)
			{
				long now = Now();
				JsonObject update = new JsonObject();
				foreach (string feed in feedIds)
				{
					int assetId;
					long customerId;
					if (feed == "time")
						update[feed] = now.ToString(CultureInfo.InvariantCulture);
					else if (TryFeedAsset(feed, out assetId))
					{
						JsonObject rate = new JsonObject();
						rate["pricingRate"] = FormatRate(assetId, mMarket.CurrentRate(assetId));
						rate["lastUpdated"] = DateTimeOffset.FromUnixTimeSeconds(now).UtcDateTime.ToString("H:m:s", CultureInfo.InvariantCulture);
						update[feed] = rate;
					}
					else if (TryBalanceFeed(feed, out customerId))
					{
						JsonObject balance = new JsonObject();
						balance["balance"] = Money(mCustomers[customerId].Balance);
						update[feed] = balance;
					}
				}
				return update;
			}
		}

		bool TryFeedAsset(string feed, out int assetId)
		{
			assetId = 0;
			const string prefix = "feed_asset_";
			return feed.StartsWith(prefix, StringComparison.Ordinal)
				&& int.TryParse(feed.Substring(prefix.Length), NumberStyles.None, CultureInfo.InvariantCulture, out assetId)
				&& mMarket.HasAsset(assetId);
		}

		bool TryBalanceFeed(string feed, out long customerId)
		{
			customerId = 0;
			string prefix = "customerBalance_" + mLabel + "_";
			return feed.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
				&& long.TryParse(feed.Substring(prefix.Length), NumberStyles.None, CultureInfo.InvariantCulture, out customerId)
				&& mCustomers.ContainsKey(customerId);
		}

		string FormatRate(int assetId, decimal rate)
		{
			return rate.ToString("F" + mMarket.TailDigits(assetId), CultureInfo.InvariantCulture);
		}

		#endregion

		#region price history

		/// <summary>
		/// The rates of one asset after the given time (at most 600, the newest), for the price
		/// history service; null for an unknown asset.
		/// </summary>
		public List<Market.RatePoint> History(int assetId, DateTime after)
		{
			lock (mLock)
			{
				if (!mMarket.HasAsset(assetId))
					return null;
				long from = new DateTimeOffset(DateTime.SpecifyKind(after, DateTimeKind.Utc)).ToUnixTimeSeconds();
				return mMarket.PointsAfter(assetId, from, 600);
			}
		}

		#endregion
	}
}
