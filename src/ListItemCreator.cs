using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Builds the rows of scroll lists and combo boxes from data. Text rows are labels whose Tag is
	/// the value they stand for (the string, the key, the object); position, rate and asset rows are
	/// the games' list items.
	/// </summary>
	public static class ListItemCreator
	{
		/// <summary>
		/// One row per string: it shows the string's term text (a string that is no term shows as
		/// it is) and is tagged with the string.
		/// </summary>
		public static List<GUIComponent> FromStrings(PrivotiaApplicationBase app, IEnumerable<string> items)
		{
			return FromStrings(app, items, app.Resources.DefaultFont);
		}

		public static List<GUIComponent> FromStrings(PrivotiaApplicationBase app, IEnumerable<string> items, GameFontInfo font)
		{
			List<GUIComponent> list = new List<GUIComponent>();
			foreach (string item in items)
			{
				GUILabel label = TextRow(app, font);
				label.SetResourceText(item);
				label.Tag = item;
				list.Add(label);
			}
			return list;
		}

		/// <summary>
		/// One row per pair: it shows the value's term text and is tagged with the key.
		/// </summary>
		public static List<GUIComponent> FromStrings(PrivotiaApplicationBase app, IEnumerable<KeyValuePair<object, string>> taggedItems, GameFontInfo font)
		{
			List<GUIComponent> list = new List<GUIComponent>();
			foreach (KeyValuePair<object, string> item in taggedItems)
			{
				GUILabel label = TextRow(app, font);
				label.SetResourceText(item.Value);
				label.Tag = item.Key;
				list.Add(label);
			}
			return list;
		}

		/// <summary>
		/// One row per item: it shows the item's name as it is and is tagged with the item.
		/// </summary>
		public static IEnumerable<GUIComponent> FromStringNameables(PrivotiaApplicationBase app, IEnumerable<INameString> items)
		{
			return FromStringNameables(app, items, app.Resources.DefaultFont);
		}

		public static List<GUIComponent> FromStringNameables(PrivotiaApplicationBase app, IEnumerable<INameString> items, GameFontInfo font)
		{
			List<GUIComponent> list = new List<GUIComponent>();
			foreach (INameString item in items)
			{
				GUILabel label = TextRow(app, font);
				label.Text = item.GetName();
				label.Tag = item;
				list.Add(label);
			}
			return list;
		}

		/// <summary>
		/// One row per transaction type: its term, tagged with the type.
		/// </summary>
		public static List<GUIComponent> FromTransactionTypes(PrivotiaApplicationBase app, IEnumerable<TranscationTypeData> types, GameFontInfo font)
		{
			List<GUIComponent> list = new List<GUIComponent>();
			foreach (TranscationTypeData type in types)
			{
				GUILabel label = TextRow(app, font);
				label.SetResourceText(type.Term);
				label.Tag = type;
				list.Add(label);
			}
			return list;
		}

		public static List<GUIComponent> FromBinaryOptions(PrivotiaApplicationBase app, IEnumerable<AppPlatformBinaryOption> options, string optionFormat, string selectedOptionFormat)
		{
			return FromBinaryOptions(app, options, optionFormat, selectedOptionFormat, app.Resources.DefaultFont);
		}

		/// <summary>
		/// One row per option: its expiry in the platform's time by optionFormat, shown in the
		/// combo's header by selectedOptionFormat; tagged with the option.
		/// </summary>
		public static List<GUIComponent> FromBinaryOptions(PrivotiaApplicationBase app, IEnumerable<AppPlatformBinaryOption> options, string optionFormat, string selectedOptionFormat, GameFontInfo font)
		{
			List<GUIComponent> list = new List<GUIComponent>();
			foreach (AppPlatformBinaryOption option in options)
			{
				string text = string.Empty;
				string selected = string.Empty;
				if (option.endDate.HasValue)
				{
					text = app.Model.Time.FormatDateTime(option.endDate.Value, optionFormat);
					selected = app.Model.Time.FormatDateTime(option.endDate.Value, selectedOptionFormat ?? optionFormat);
				}
				GUIOptionListItem item = new GUIOptionListItem(app, text, selected, font ?? app.Resources.DefaultFont);
				item.Alignment = TextAnchor.MiddleLeft;
				item.Tag = option;
				list.Add(item);
			}
			return list;
		}

		/// <summary>
		/// The open positions of a binary-style game: sixty-second positions count down, the others
		/// follow their rate. positionTimeDic keeps when each position was first listed.
		/// </summary>
		public static List<GUIComponent> FromBinaryPosition(PrivotiaApplicationBase app, IEnumerable<AppPlatformPositionBase> positions, GUIScrollList parentList, Dictionary<string, float> positionTimeDic)
		{
			List<GUIComponent> list = new List<GUIComponent>();
			foreach (AppPlatformPositionBase position in positions)
			{
				Remember(position, positionTimeDic);
				if (position is App60SecPlatformPosition)
				{
					list.Add(new GUISixtySecListItem(app, position, parentList));
				}
				else
				{
					list.Add(new GUIBinaryPositionListItem(app, position, parentList));
				}
			}
			return list;
		}

		public static List<GUIComponent> FromLongTermPosition(PrivotiaApplicationBase app, IEnumerable<AppPlatformPositionBase> positions, GUIScrollList parentList, Dictionary<string, float> positionTimeDic)
		{
			List<GUIComponent> list = new List<GUIComponent>();
			foreach (AppPlatformPositionBase position in positions)
			{
				Remember(position, positionTimeDic);
				list.Add(new GUIBinaryPositionListItem(app, position, parentList));
			}
			return list;
		}

		public static List<GUIComponent> FromExpiredBinaryPositions(PrivotiaApplicationBase app, IEnumerable<AppExpiredBinaryPosition> positions, GUIScrollList parentList)
		{
			List<GUIComponent> list = new List<GUIComponent>();
			foreach (AppExpiredBinaryPosition position in positions)
			{
				list.Add(new GUIExpiredPositionListItem(app, position, parentList));
			}
			return list;
		}

		public static List<GUIComponent> FromExpiredRates(PrivotiaApplicationBase app, IEnumerable<AppExpiredRatesInnerObject> rates, GUIScrollList parentList)
		{
			List<GUIComponent> list = new List<GUIComponent>();
			foreach (AppExpiredRatesInnerObject rate in rates)
			{
				list.Add(new GUIExpiredRateListItem(app, rate, parentList));
			}
			return list;
		}

		/// <summary>
		/// The news of a feed document: one row per item, its title.
		/// </summary>
		public static List<GUIComponent> FromSyndicationDocument(PrivotiaApplicationBase app, XmlDocument document)
		{
			List<GUIComponent> list = new List<GUIComponent>();
			foreach (XmlNode item in document.GetElementsByTagName("item"))
			{
				GUILabel label = TextRow(app, app.Resources.DefaultFont);
				label.WordWrap = true;
				XmlElement title = item["title"];
				label.Text = title == null ? string.Empty : title.InnerText.Trim();
				list.Add(label);
			}
			return list;
		}

		/// <summary>
		/// One row per asset of the game.
		/// </summary>
		public static List<GUIComponent> PopulateListWithAssetItems(PrivotiaApplicationBase app, GameLogicBase logic, IEnumerable<AppPlatformAssetData> assets)
		{
			List<GUIComponent> list = new List<GUIComponent>();
			if (assets == null)
			{
				return list;
			}
			foreach (AppPlatformAssetData asset in assets)
			{
				list.Add(new GUIAssetListItem(app, logic, asset));
			}
			return list;
		}

		private static GUILabel TextRow(PrivotiaApplicationBase app, GameFontInfo font)
		{
			GUILabel label = new GUILabel(app, string.Empty, string.Empty, font ?? app.Resources.DefaultFont);
			label.Alignment = TextAnchor.MiddleLeft;
			return label;
		}

		private static void Remember(AppPlatformPositionBase position, Dictionary<string, float> positionTimeDic)
		{
			if (positionTimeDic == null)
			{
				return;
			}
			string id = position.GetId();
			if (id != null && !positionTimeDic.ContainsKey(id))
			{
				positionTimeDic[id] = Time.realtimeSinceStartup;
			}
		}
	}
}
