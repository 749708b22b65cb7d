// Stand-in for the trading platform's content servers: the news feeds (RSS 2.0 written from the
// day's rate moves), the terms page and which skin images exist.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.Json.Nodes;

namespace PlatformServer
{
	public partial class Platform
	{
		/// <summary>
		/// Skin images exist for the label's skin: a flag per language (language_flags/&lt;lang&gt;)
		/// and per asset (asset_flags/&lt;assetId&gt;).
		/// </summary>
		public bool HasSkinImage(string skin, string folder, string name)
		{
			lock (mLock)
			{
				if (skin != (string)mSeed["config"]["GetCurrentSkin"])
					return false;
				int assetId;
				if (folder == "language_flags")
					return Languages().Contains(name);
				if (folder == "asset_flags")
					return int.TryParse(name, NumberStyles.None, CultureInfo.InvariantCulture, out assetId) && mAssets.ContainsKey(assetId);
				return false;
			}
		}

		/// <summary>
		/// An RSS 2.0 feed with one item per asset of the feed: how far its rate moved over the last
		/// hour, newest move first; null for an unknown feed.
		/// </summary>
		public string NewsFeed(string feedId)
		{
			lock (mLock)
			{
				JsonNode feed = mSeed["newsFeeds"].AsArray().FirstOrDefault(f => (string)f["id"] == feedId);
				if (feed == null)
					return null;
				long now = Now();
				mMarket.Tick(now);
				StringBuilder rss = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<rss version=\"2.0\"><channel>");
				rss.Append("<title>").Append(SecurityElement.Escape((string)feed["name"])).Append("</title>");
				rss.Append("<link>http://127.0.0.1/news/").Append(SecurityElement.Escape(feedId)).Append("</link>");
				rss.Append("<description>").Append(SecurityElement.Escape((string)feed["name"])).Append("</description>");
				string date = DateTimeOffset.FromUnixTimeSeconds(now).ToString("r", CultureInfo.InvariantCulture);
				rss.Append("<lastBuildDate>").Append(date).Append("</lastBuildDate>");
				var moves = feed["assets"].AsArray().Select(a => (int)a).Select(id =>
				{
					decimal before = mMarket.RateAt(id, now - 3600);
					decimal current = mMarket.CurrentRate(id);
					return new { Id = id, Before = before, Now = current, Change = (current - before) / before * 100m };
				}).OrderByDescending(m => Math.Abs(m.Change));
				foreach (var move in moves)
				{
					string name = (string)mAssets[move.Id]["name"];
					string way = move.Change > 0 ? "rises" : move.Change < 0 ? "falls" : "holds";
					string title = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.00}% in the last hour", name, way, Math.Abs(move.Change));
					string text = string.Format(CultureInfo.InvariantCulture, "{0} trades at {1}, against {2} an hour ago.", name, FormatRate(move.Id, move.Now), FormatRate(move.Id, move.Before));
					rss.Append("<item><title>").Append(SecurityElement.Escape(title)).Append("</title>");
					rss.Append("<description>").Append(SecurityElement.Escape(text)).Append("</description>");
					rss.Append("<pubDate>").Append(date).Append("</pubDate>");
					rss.Append("<guid isPermaLink=\"false\">").Append(feedId).Append('-').Append(move.Id).Append('-').Append(now / 60).Append("</guid></item>");
				}
				rss.Append("</channel></rss>");
				return rss.ToString();
			}
		}

		/// <summary>The label's terms and conditions as a small page, in the language's own words where known.</summary>
		public string TermsPage(string lang)
		{
			lock (mLock)
			{
				JsonNode server = LoadTerms(lang)["server"];
				return "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + SecurityElement.Escape((string)server["termsTitle"])
					+ "</title></head><body><h1>" + SecurityElement.Escape((string)server["termsTitle"]) + "</h1><p>"
					+ SecurityElement.Escape((string)server["termsText"]) + "</p></body></html>";
			}
		}
	}
}
