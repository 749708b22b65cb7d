// Stand-in for the trading platform's servers: taking, cancelling, selling, rolling over and
// doubling up positions, the expired positions and the expired rates.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace PlatformServer
{
	public partial class Platform
	{
		/// <summary>Seconds an early-close price offer stands.</summary>
		public const int SellOfferSeconds = 10;

		class SellOffer
		{
			public decimal Price;
			public long Until;
		}

		Dictionary<long, SellOffer> mSellOffers = new Dictionary<long, SellOffer>();

		static readonly string[] BinaryGames = { "binary", "longTerm", "pairs" };

		JsonObject BinaryPositionJson(Position position)
		{
			JsonObject item = new JsonObject();
			item["id"] = position.Id;
			item["optionId"] = position.OptionId;
			item["assetId"] = position.AssetId;
			item["optionType"] = position.Game;
			item["dateTimestamp"] = position.Taken;
			item["endDateTimestamp"] = position.Expiry;
			item["rate"] = position.Rate;
			item["amount"] = position.Amount;
			item["position"] = position.Direction;
			item["profit"] = position.Profit;
			item["loss"] = position.Loss;
			return item;
		}

		JsonObject SixtySecondsPositionJson(Position position)
		{
			JsonObject item = new JsonObject();
			item["id"] = position.Id;
			item["ruleId"] = position.OptionId;
			item["assetId"] = position.AssetId;
			item["rate"] = position.Rate;
			item["amount"] = position.Amount;
			item["position"] = position.Direction;
			item["profit"] = position.Profit;
			item["startDate"] = FormatDate(position.Taken);
			item["endDate"] = FormatDate(position.Expiry);
			return item;
		}

		/// <summary>
		/// The checks shared by every new stake: a direction of call or put, an amount within the
		/// option's limits and covered by the balance, and the asset trading now. Null when all hold.
		/// </summary>
		string CheckStake(Session session, Customer customer, Option option, Dictionary<string, string> form, long now, out decimal amount, out string direction)
		{
			direction = Field(form, "position");
			if (!TryMoney(Field(form, "amount"), out amount) || amount <= 0)
				return Text(session, "amountInvalid");
			if (direction != "call" && direction != "put")
				return Text(session, "directionInvalid");
			if (amount < option.MinAmount || amount > option.MaxAmount)
				return Text(session, "amountOutOfRange", Money(option.MinAmount), Money(option.MaxAmount), customer.Currency);
			if (amount > customer.Balance)
				return Text(session, "insufficientFunds");
			if (!IsTrading(option.AssetId, now))
				return Text(session, "marketClosed");
			return null;
		}

		Position Open(Customer customer, Option option, string direction, decimal amount, long now, long expiry)
		{
			Position position = new Position();
			position.Id = mNextPositionId++;
			position.CustomerId = customer.Id;
			position.Game = option.Game;
			position.OptionId = option.Id;
			position.AssetId = option.AssetId;
			position.Direction = direction;
			position.Amount = amount;
			position.Rate = mMarket.CurrentRate(option.AssetId);
			position.Taken = now;
			position.Expiry = expiry;
			position.Profit = option.Profit;
			position.Loss = option.Loss;
			mPositions.Add(position);
			customer.Balance -= amount;
			Console.WriteLine("position " + position.Id + ": customer " + customer.Id + " " + direction + " " + Money(amount) + " on asset " + option.AssetId + " at " + position.Rate + " (" + option.Game + ", expires " + FormatDate(expiry) + ")");
			return position;
		}

		/// <summary>
		/// A binary, long-term or pairs position on a listed option, priced at the current rate;
		/// the stake leaves the balance.
		/// </summary>
		JsonNode TakePosition(Session session, Customer customer, Dictionary<string, string> form, long now)
		{
			long optionId;
			Option option;
			string product = Field(form, "productName");
			if (!long.TryParse(Field(form, "optionId"), NumberStyles.None, CultureInfo.InvariantCulture, out optionId)
				|| !mOptions.TryGetValue(optionId, out option) || !BinaryGames.Contains(option.Game)
				|| (!Blank(product) && product != option.Game)
				|| Field(form, "assetId") != option.AssetId.ToString(CultureInfo.InvariantCulture))
				return Errors(Text(session, "optionUnknown"));
			if (now < option.Start || now > option.LastPositionTime)
				return Errors(Text(session, "optionClosed"));
			decimal amount;
			string direction;
			string error = CheckStake(session, customer, option, form, now, out amount, out direction);
			if (error != null)
				return Errors(error);
			return BinaryPositionJson(Open(customer, option, direction, amount, now, option.End));
		}

		/// <summary>
		/// A sixty-second position under a current rule, expiring expireIn seconds from now (one of
		/// the offered expiry times); a rule takes positions until its end.
		/// </summary>
		JsonNode TakeSixtySeconds(Session session, Customer customer, Dictionary<string, string> form, long now)
		{
			long ruleId;
			Option rule;
			if (!long.TryParse(Field(form, "ruleId"), NumberStyles.None, CultureInfo.InvariantCulture, out ruleId)
				|| !mOptions.TryGetValue(ruleId, out rule) || rule.Game != "sixtySeconds"
				|| Field(form, "assetId") != rule.AssetId.ToString(CultureInfo.InvariantCulture))
				return Errors(Text(session, "optionUnknown"));
			string expireIn = Field(form, "expireIn");
			if (expireIn == null || !mSeed["sixtySecondsExpiryTime"].AsArray().Any(e => (string)e == expireIn.Trim()))
				return Errors(Text(session, "expiryInvalid"));
			long expiry = now + long.Parse(expireIn.Trim(), CultureInfo.InvariantCulture);
			if (now >= rule.End)
				return Errors(Text(session, "optionClosed"));
			decimal amount;
			string direction;
			string error = CheckStake(session, customer, rule, form, now, out amount, out direction);
			if (error != null)
				return Errors(error);
			return SixtySecondsPositionJson(Open(customer, rule, direction, amount, now, expiry));
		}

		/// <summary>The customer's open position named by the form's positionId, or null.</summary>
		Position OpenPosition(Customer customer, Dictionary<string, string> form)
		{
			long id;
			if (!long.TryParse(Field(form, "positionId"), NumberStyles.None, CultureInfo.InvariantCulture, out id))
				return null;
			string product = Field(form, "productName");
			return mPositions.FirstOrDefault(p => p.Id == id && p.CustomerId == customer.Id && p.IsOpen && (Blank(product) || p.Game == product));
		}

		/// <summary>
		/// Cancels a just-taken position (within CancelWindowSeconds, unless the customer lost the
		/// right to cancel in that product) and pays the stake back.
		/// </summary>
		JsonNode CancelPosition(Session session, Customer customer, Dictionary<string, string> form, long now)
		{
			Position position = OpenPosition(customer, form);
			if (position == null)
				return Errors(Text(session, "positionUnknown"));
			bool abuse;
			if (customer.AbuseCancel.TryGetValue(position.Game, out abuse) && abuse)
				return Errors(Text(session, "cancelNotAllowed"));
			if (now - position.Taken > CancelWindowSeconds)
				return Errors(Text(session, "cancelTooLate"));
			position.Status = "canceled";
			position.Closed = now;
			position.Payout = position.Amount;
			customer.Balance += position.Amount;
			Console.WriteLine("position " + position.Id + " cancelled");
			return Message(Text(session, "positionCanceled"));
		}

		/// <summary>
		/// The early-close price: what the position is worth at the current rate (stake plus profit
		/// in the money, the loss refund out of it, the stake at the rate taken), blended with the
		/// stake by the share of its time still to run, less the sell fee. Null when the position
		/// may not be sold now, by the client's rules: not within noPositionTime of the expiry, and
		/// a long-term one only within maxBuyOutTime of it on an asset not barred from early close.
		/// </summary>
		decimal? SellPrice(Position position, long now)
		{
			Option option = mOptions[position.OptionId];
			if (option.Schedule == null || now >= position.Expiry - option.Schedule.NoPositionTimeMinutes * 60L)
				return null;
			JsonNode enabled = mAssets[position.AssetId]["bmoEnabled"];
			if (option.Game == "longTerm" && ((enabled != null && !(bool)enabled) || now < position.Expiry - option.Schedule.MaxBuyOutTimeMinutes * 60L))
				return null;
			int outcome = Outcome(position, mMarket.CurrentRate(position.AssetId));
			decimal value = outcome > 0 ? position.Amount * (100 + position.Profit) / 100m : outcome < 0 ? position.Amount * position.Loss / 100m : position.Amount;
			decimal toRun = (decimal)(position.Expiry - now) / Math.Max(1, position.Expiry - position.Taken);
			decimal fee = (decimal)mSeed["sellFeePercent"];
			return Math.Round((value * (1 - toRun) + position.Amount * toRun) * (100 - fee) / 100m, 2);
		}

		JsonNode GetSellPrice(Session session, Customer customer, Dictionary<string, string> form, long now)
		{
			Position position = OpenPosition(customer, form);
			if (position == null)
				return Errors(Text(session, "positionUnknown"));
			decimal? price = SellPrice(position, now);
			if (price == null)
				return Errors(Text(session, "sellNotAllowed"));
			mSellOffers[position.Id] = new SellOffer { Price = price.Value, Until = now + SellOfferSeconds };
			JsonObject reply = new JsonObject();
			reply["positionId"] = position.Id;
			reply["price"] = price.Value;
			reply["validFor"] = SellOfferSeconds;
			return reply;
		}

		/// <summary>
		/// Sells the position at the price last offered for it, while that offer stands; the price
		/// goes to the balance.
		/// </summary>
		JsonNode SellPosition(Session session, Customer customer, Dictionary<string, string> form, long now)
		{
			Position position = OpenPosition(customer, form);
			if (position == null)
				return Errors(Text(session, "positionUnknown"));
			SellOffer offer;
			decimal price;
			if (!mSellOffers.TryGetValue(position.Id, out offer) || now > offer.Until || SellPrice(position, now) == null)
				return Errors(Text(session, "sellOfferExpired"));
			if (!TryMoney(Field(form, "price"), out price) || price != offer.Price)
				return Errors(Text(session, "sellPriceChanged"));
			mSellOffers.Remove(position.Id);
			position.Status = "sold";
			position.Closed = now;
			position.ExpiryRate = mMarket.CurrentRate(position.AssetId);
			position.Payout = price;
			customer.Balance += price;
			Console.WriteLine("position " + position.Id + " sold for " + Money(price));
			return Message(Text(session, "positionSold", Money(price), customer.Currency));
		}

		/// <summary>
		/// Moves the position to a later option of the same asset and product, for an extra stake
		/// of rolloverExtraPercent of its amount; allowed until noPositionTime before its expiry.
		/// </summary>
		JsonNode RolloverPosition(Session session, Customer customer, Dictionary<string, string> form, long now)
		{
			Position position = OpenPosition(customer, form);
			if (position == null)
				return Errors(Text(session, "positionUnknown"));
			Option current = mOptions[position.OptionId];
			long targetId;
			Option target;
			if (!long.TryParse(Field(form, "optionId"), NumberStyles.None, CultureInfo.InvariantCulture, out targetId)
				|| !mOptions.TryGetValue(targetId, out target) || target.Game != position.Game
				|| target.AssetId != position.AssetId || target.End <= position.Expiry || now > target.LastPositionTime)
				return Errors(Text(session, "optionUnknown"));
			if (current.Schedule == null || now >= position.Expiry - current.Schedule.NoPositionTimeMinutes * 60L)
				return Errors(Text(session, "rolloverTooLate"));
			decimal extra = Math.Round(position.Amount * (decimal)mSeed["rolloverExtraPercent"] / 100m, 2);
			if (extra > customer.Balance)
				return Errors(Text(session, "insufficientFunds"));
			customer.Balance -= extra;
			position.Amount += extra;
			position.OptionId = target.Id;
			position.Expiry = target.End;
			position.Profit = target.Profit;
			position.Loss = target.Loss;
			mSellOffers.Remove(position.Id);
			Console.WriteLine("position " + position.Id + " rolled over to option " + target.Id + " for " + Money(extra));
			return Message(Text(session, "positionRolledOver", Money(extra), customer.Currency, FormatDate(target.End)));
		}

		/// <summary>
		/// Doubles up: a new position on the same option and direction with the same amount, at the
		/// current rate, while the option still takes positions.
		/// </summary>
		JsonNode DoubleUpPosition(Session session, Customer customer, Dictionary<string, string> form, long now)
		{
			Position position = OpenPosition(customer, form);
			if (position == null)
				return Errors(Text(session, "positionUnknown"));
			Option option = mOptions[position.OptionId];
			if (option.Game == "sixtySeconds" || now > option.LastPositionTime)
				return Errors(Text(session, "optionClosed"));
			if (position.Amount > customer.Balance)
				return Errors(Text(session, "insufficientFunds"));
			Position doubled = Open(customer, option, position.Direction, position.Amount, now, position.Expiry);
			return Message(Text(session, "positionDoubled", doubled.Id));
		}

		/// <summary>
		/// A page of the customer's settled positions of one product, newest first, optionally
		/// from a date on and of one asset, under data.expired&lt;Product&gt;.
		/// </summary>
		JsonNode ExpiredPositions(Session session, Customer customer, Dictionary<string, string> form)
		{
			string product = Field(form, "productName");
			if (Blank(product))
				return Errors(Text(session, "productUnknown"));
			IEnumerable<Position> settled = mPositions.Where(p => p.CustomerId == customer.Id && !p.IsOpen && p.Game == product);
			long? from = DayStart(Field(form, "date"));
			if (from != null)
				settled = settled.Where(p => p.Closed >= from.Value);
			int assetId;
			if (int.TryParse(Field(form, "assetId"), NumberStyles.None, CultureInfo.InvariantCulture, out assetId) && assetId != 0)
				settled = settled.Where(p => p.AssetId == assetId);
			JsonArray list = new JsonArray();
			foreach (Position position in Page(settled.OrderByDescending(p => p.Closed).ThenByDescending(p => p.Id), form))
			{
				JsonObject item = new JsonObject();
				item["id"] = position.Id;
				item["assetId"] = position.AssetId;
				item["position"] = position.Direction;
				item["amount"] = position.Amount;
				item["rate"] = position.Rate;
				item["expiryRate"] = position.ExpiryRate ?? position.Rate;
				item["payout"] = position.Payout;
				item["status"] = position.Status;
				item["dateTimestamp"] = position.Taken;
				item["ExpiredOption"] = position.Game == "sixtySeconds" ? SixtySecondsOptionJson(position) : OptionJson(mOptions[position.OptionId]);
				list.Add(item);
			}
			JsonObject data = new JsonObject();
			string key = "expired" + char.ToUpperInvariant(product[0]) + product.Substring(1);
			data[key] = list;
			JsonObject reply = new JsonObject();
			reply["data"] = data;
			return reply;
		}

		JsonObject SixtySecondsOptionJson(Position position)
		{
			JsonObject item = new JsonObject();
			item["id"] = position.OptionId;
			item["assetId"] = position.AssetId;
			item["optionType"] = position.Game;
			item["startDateTimestamp"] = position.Taken;
			item["endDateTimestamp"] = position.Expiry;
			item["startDate"] = FormatDate(position.Taken);
			item["endDate"] = FormatDate(position.Expiry);
			item["noPositionTime"] = 0;
			item["maxBuyOutTime"] = 0;
			item["bmoSuspended"] = true;
			item["profit"] = position.Profit;
			item["loss"] = position.Loss;
			return item;
		}

		static long? DayStart(string date)
		{
			DateTime day;
			if (Blank(date) || !DateTime.TryParseExact(date.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out day))
				return null;
			return new DateTimeOffset(day, TimeSpan.Zero).ToUnixTimeSeconds();
		}

		static IEnumerable<T> Page<T>(IEnumerable<T> items, Dictionary<string, string> form)
		{
			int from;
			int limit;
			if (!int.TryParse(Field(form, "from"), NumberStyles.None, CultureInfo.InvariantCulture, out from))
				from = 0;
			if (!int.TryParse(Field(form, "limit"), NumberStyles.None, CultureInfo.InvariantCulture, out limit) || limit <= 0)
				limit = 20;
			return items.Skip(from).Take(limit);
		}

		/// <summary>
		/// A page of the options of the binary products that ended on the given day (today without
		/// one), newest first, optionally of one asset, with the rate each ended at.
		/// </summary>
		JsonNode ExpiredRates(Dictionary<string, string> form, long now)
		{
			long dayStart = DayStart(Field(form, "date")) ?? now / 86400 * 86400;
			IEnumerable<Option> ended = mOptions.Values.Where(o => o.Schedule != null && o.End <= now && o.End >= dayStart && o.End < dayStart + 86400);
			int assetId;
			if (int.TryParse(Field(form, "assetId"), NumberStyles.None, CultureInfo.InvariantCulture, out assetId) && assetId != 0)
				ended = ended.Where(o => o.AssetId == assetId);
			JsonArray list = new JsonArray();
			foreach (Option option in Page(ended.OrderByDescending(o => o.End).ThenBy(o => o.AssetId), form))
			{
				decimal startRate = mMarket.RateAt(option.AssetId, option.Start);
				decimal endRate = mMarket.RateAt(option.AssetId, option.End);
				JsonObject item = new JsonObject();
				item["startDateFormatted"] = DateTimeOffset.FromUnixTimeSeconds(option.Start).UtcDateTime.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);
				item["endDateFormatted"] = DateTimeOffset.FromUnixTimeSeconds(option.End).UtcDateTime.ToString("dd/MM/yyyy HH:mm", CultureInfo.InvariantCulture);
				item["isActive"] = false;
				item["hasEnded"] = true;
				item["id"] = option.Id;
				item["ownedBy"] = mLabel;
				item["startDate"] = FormatDate(option.Start);
				item["endDate"] = FormatDate(option.End);
				item["profit"] = option.Profit;
				item["loss"] = option.Loss;
				item["color"] = endRate > startRate ? "green" : endRate < startRate ? "red" : "white";
				item["suspended"] = false;
				item["lastPositionTime"] = FormatDate(option.LastPositionTime);
				item["noPositionTime"] = option.Schedule.NoPositionTimeMinutes.ToString(CultureInfo.InvariantCulture);
				item["pricePer"] = "100";
				item["noRolloverTime"] = option.Schedule.NoRolloverTimeMinutes.ToString(CultureInfo.InvariantCulture);
				item["maxBuyOutTime"] = option.Schedule.MaxBuyOutTimeMinutes.ToString(CultureInfo.InvariantCulture);
				item["optionType"] = option.Game;
				item["endRate"] = endRate;
				item["tailDigits"] = mMarket.TailDigits(option.AssetId);
				item["assetName"] = (string)mAssets[option.AssetId]["name"];
				item["assetId"] = option.AssetId;
				list.Add(item);
			}
			return list;
		}
	}
}
