/*
 * Checks the validity rules, time getters and post fields of the data objects with no server.
 * Parse writes JSON with single quotes for readability, turns them into double quotes and fills a
 * new instance in place. Each test then calls IsValid, a time getter, Direction or GetPostFields,
 * and compares the result with values taken from its input.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using LitJson;
using Xunit;

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// The rules the jobs rest on in the data objects: which replies count as complete, the cache
	/// and trading times, the trade direction, and the post fields named as the error keys.
	/// Replies are filled through the program's own JSON parser.
	/// </summary>
	public class DataObjectTests
	{
		/// <summary>
		/// One full option body, spliced into the position rows so the nested option is valid
		/// unless a row replaces it.
		/// </summary>
		private const string ValidOption = "'id':7,'assetId':3,'startDateTimestamp':1799996400,'endDateTimestamp':1800003600,'endDate':'2027-01-15 09:00:00'";

		private static T Parse<T>(string json) where T : new()
		{
			T target = new T();
			// Every single quote is swapped, an apostrophe inside a value included, so the test
			// strings contain none.
			PlatformJsonParser.Parse(json.Replace('\'', '"'), target);
			return target;
		}

		/// <summary>
		/// Row by row: the full option is valid; a start of -1 is still accepted; a missing id
		/// fails; a row that changes only endDate fails, so endDate must agree with
		/// endDateTimestamp; a start equal to the end fails, so the start must come strictly before
		/// it.
		/// </summary>
		[Theory]
		[InlineData("{" + ValidOption + "}", true)]
		[InlineData("{'id':7,'assetId':3,'startDateTimestamp':-1,'endDateTimestamp':1800003600,'endDate':'2027-01-15 09:00:00'}", true)]
		[InlineData("{'assetId':3,'startDateTimestamp':1799996400,'endDateTimestamp':1800003600,'endDate':'2027-01-15 09:00:00'}", false)]
		[InlineData("{'id':7,'assetId':3,'startDateTimestamp':1799996400,'endDateTimestamp':1800003600,'endDate':'2027-01-15 08:00:00'}", false)]
		[InlineData("{'id':7,'assetId':3,'startDateTimestamp':1800003600,'endDateTimestamp':1800003600,'endDate':'2027-01-15 09:00:00'}", false)]
		public void BinaryOptionIsValidOnlyWithOneExpiryInstantAndAStartBeforeIt(string json, bool valid)
		{
			Assert.Equal(valid, Parse<AppPlatformBinaryOption>(json).IsValid());
		}

		/// <summary>
		/// The first row is complete with position "put"; each other row breaks one thing: the
		/// position word "up", an option holding only an id, and a missing expiryRate.
		/// </summary>
		[Theory]
		[InlineData("{'id':1,'assetId':3,'position':'put','amount':25,'rate':1.2345,'expiryRate':1.2301,'payout':45,'dateTimestamp':1799996400,'ExpiredOption':{" + ValidOption + "}}", true)]
		[InlineData("{'id':1,'assetId':3,'position':'up','amount':25,'rate':1.2345,'expiryRate':1.2301,'payout':45,'dateTimestamp':1799996400,'ExpiredOption':{" + ValidOption + "}}", false)]
		[InlineData("{'id':1,'assetId':3,'position':'put','amount':25,'rate':1.2345,'expiryRate':1.2301,'payout':45,'dateTimestamp':1799996400,'ExpiredOption':{'id':7}}", false)]
		[InlineData("{'id':1,'assetId':3,'position':'put','amount':25,'rate':1.2345,'payout':45,'dateTimestamp':1799996400,'ExpiredOption':{" + ValidOption + "}}", false)]
		public void ExpiredPositionNeedsEveryFieldAndAValidOption(string json, bool valid)
		{
			Assert.Equal(valid, Parse<AppExpiredBinaryPosition>(json).IsValid());
		}

		[Fact]
		public void SixtySecondPositionKeepsItsRuleAndNeedsAStartBeforeItsEnd()
		{
			App60SecPlatformPosition taken = new App60SecPlatformPosition(12);
			PlatformJsonParser.Parse("{\"id\":99,\"assetId\":3,\"rate\":1.5,\"startDate\":\"2027-01-15 08:00:00\",\"endDate\":\"2027-01-15 08:01:00\"}", taken);
			App60SecPlatformPosition reversed = new App60SecPlatformPosition(12);
			PlatformJsonParser.Parse("{\"id\":99,\"assetId\":3,\"rate\":1.5,\"startDate\":\"2027-01-15 08:01:00\",\"endDate\":\"2027-01-15 08:00:00\"}", reversed);

			// The numeric id is exposed as the string "99", and GetTakenTime reads startDate as a
			// UTC time.
			Assert.True(taken.IsValid());
			Assert.Equal("99", taken.PositionIdString);
			Assert.Equal(new DateTime(2027, 1, 15, 8, 0, 0, DateTimeKind.Utc), taken.GetTakenTime());
			// With start and end swapped the position is invalid.
			Assert.False(reversed.IsValid());
		}

		[Fact]
		public void CachedReplyExpiresAndTurnsInvalidAfterItsAttributesSeconds()
		{
			// before and after bracket the parse, because the expiry is the clock at parse time
			// plus expirySeconds, and the invalid time likewise with invalidSeconds.
			DateTime before = DateTime.UtcNow;
			AppPlatformData withAttributes = Parse<AppPlatformData>("{'isValid':true,'attributes':{'expirySeconds':60,'invalidSeconds':600},'data':{}}");
			AppPlatformData withoutInvalid = Parse<AppPlatformData>("{'isValid':true,'attributes':{'expirySeconds':60},'data':{}}");
			DateTime after = DateTime.UtcNow;

			Assert.InRange(withAttributes.GetExpiryTime(), before.AddSeconds(60), after.AddSeconds(60));
			Assert.InRange(withAttributes.GetInvalidTime(), before.AddSeconds(600), after.AddSeconds(600));
			// Without invalidSeconds the invalid time is DateTime.MaxValue, so such a reply never
			// turns invalid.
			Assert.Equal(DateTime.MaxValue, withoutInvalid.GetInvalidTime());
		}

		[Fact]
		public void TradingSessionIncludesItsStartAndExcludesItsEnd()
		{
			AppPlatformTradingTime session = Parse<AppPlatformTradingTime>("{'assetId':3,'startDate':'2027-01-15 08:00:00','endDate':'2027-01-15 16:00:00'}");
			AppPlatformTradingTime open = Parse<AppPlatformTradingTime>("{'assetId':3,'startDate':'2027-01-15 08:00:00'}");

			// 8:00 is inside, while 16:00 and one second before 8:00 are outside, so a session is
			// the half-open range from start to just before end.
			Assert.True(session.IsTradingAt(new DateTime(2027, 1, 15, 8, 0, 0, DateTimeKind.Utc)));
			Assert.False(session.IsTradingAt(new DateTime(2027, 1, 15, 16, 0, 0, DateTimeKind.Utc)));
			Assert.False(session.IsTradingAt(new DateTime(2027, 1, 15, 7, 59, 59, DateTimeKind.Utc)));
			// With no endDate, IsTradingAt returns false even after the start.
			Assert.False(open.IsTradingAt(new DateTime(2027, 1, 15, 9, 0, 0, DateTimeKind.Utc)));
		}

		[Theory]
		[InlineData(GamePositionDirection.Call, AppTakePositionDirection.Call, 0)]
		[InlineData(GamePositionDirection.Put, AppTakePositionDirection.Put, 1)]
		public void TradeKeepsTheChosenSideAsTheConfirmationsDirection(GamePositionDirection chosen, AppTakePositionDirection expected, int number)
		{
			// Only the last argument picks the side; Direction maps Call to 0 and Put to 1.
			AppTakePositionData data = new AppTakePositionData("binary", new AppPlatformBinaryOption(), new AppPlatformAssetData(), 25m, chosen);

			Assert.Equal(expected, data.Direction);
			Assert.Equal(number, (int)data.Direction);
		}

		[Fact]
		public void NewCardPostsUnchosenValuesEmptyUnderTheirErrorKeys()
		{
			// Card type -1, month 0 and a null amount stand for values the user has not chosen.
			AppAddCreditCardRequestData unchosen = new AppAddCreditCardRequestData(-1, "4111", "123", 0, null, null, "1", "", "Ann", "Lee", "Street 1", "Town", "12345", "555");
			AppAddCreditCardRequestData chosen = new AppAddCreditCardRequestData(2, "4111", "123", 3, "2030", 12.5m, "1", "CA", "Ann", "Lee", "Street 1", "Town", "12345", "555");

			IDictionary<string, string> empty = unchosen.GetPostFields();
			IDictionary<string, string> filled = chosen.GetPostFields();

			// Unchosen values are posted as empty strings under their keys rather than left out.
			Assert.Equal(string.Empty, empty["cardType"]);
			Assert.Equal(string.Empty, empty["ExpMonth"]);
			Assert.Equal(string.Empty, empty["amount"]);
			Assert.Equal("2", filled["cardType"]);
			// The month is padded to two digits and the amount to two decimals: 3 becomes "03" and
			// 12.5 becomes "12.50".
			Assert.Equal("03", filled["ExpMonth"]);
			Assert.Equal("12.50", filled["amount"]);
			Assert.Equal("123", filled["CVV2/PIN"]);
			Assert.Equal("12345", filled["postCode"]);
		}

		[Fact]
		public void NewAccountJoinsThePhoneFormatsTheBirthdayAndAddsForcedFields()
		{
			// Fields in this JsonData are merged into the posted fields.
			JsonData forced = new JsonData();
			forced["affiliate"] = "demo";
			forced["currency"] = "EUR";
			AppCreateAccountRequestData full = new AppCreateAccountRequestData("Ann", "Lee", null, "ann@example.org", "secret1", "secret1", "4711",
				"44", "20", "7946000", "1", "USD", string.Empty, string.Empty, true, "en", "5", "3", "1990", "female", forced);
			AppCreateAccountRequestData noBirthday = new AppCreateAccountRequestData("Ann", "Lee", null, "ann@example.org", "secret1", "secret1", "4711",
				"44", "20", "7946000", "1", "USD", string.Empty, string.Empty, true, "en", null, null, null, null, null);

			IDictionary<string, string> fields = full.GetPostFields();

			// The three phone parts are joined with dashes, and the day, month and year arguments
			// "5", "3", "1990" become "1990-03-05".
			Assert.Equal("44-20-7946000", fields["Phone"]);
			Assert.Equal("1990-03-05", fields["birthday"]);
			Assert.Equal("EUR", fields["currency"]);
			Assert.Equal("demo", fields["affiliate"]);
			Assert.False(fields.ContainsKey("id"));
			// With null birthday parts no birthday key is posted at all.
			Assert.False(noBirthday.GetPostFields().ContainsKey("birthday"));
		}
	}
}
