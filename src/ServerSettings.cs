using System;
using LitJson;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The addresses that point at servers: the platform API entry, the price history service (with
	/// its account) and the exception log. They are read once from the ServerSettings resource; a
	/// value missing there keeps its default. Each address can be set in code, which wins over the
	/// resource.
	/// </summary>
	public static class ServerSettings
	{
		private const string ResourceName = "ServerSettings";

		private static string mPlatformApiEntry;
		private static string mPriceHistoryUrl;
		private static string mExceptionLogUrl;
		private static JsonData mLoaded;

		/// <summary>
		/// The platform's init request; every other platform URL comes from its reply.
		/// </summary>
		public static string PlatformApiEntry
		{
			get { return mPlatformApiEntry ?? Read("PlatformApiEntry", "http://127.0.0.1:8800/api/init"); }
			set { mPlatformApiEntry = value; }
		}

		/// <summary>
		/// The XML rate history service GameHistoryApi posts to.
		/// </summary>
		public static string PriceHistoryUrl
		{
			get { return mPriceHistoryUrl ?? Read("PriceHistoryUrl", "https://api.history.example/Api"); }
			set { mPriceHistoryUrl = value; }
		}

		/// <summary>
		/// The account GameHistoryApi signs its requests with; empty when the resource has none.
		/// </summary>
		public static string PriceHistoryUser
		{
			get { return Read("PriceHistoryUser", string.Empty); }
		}

		public static string PriceHistoryPassword
		{
			get { return Read("PriceHistoryPassword", string.Empty); }
		}

		/// <summary>
		/// Where ExceptionSender posts the exception reports.
		/// </summary>
		public static string ExceptionLogUrl
		{
			get { return mExceptionLogUrl ?? Read("ExceptionLogUrl", "http://127.0.0.1:8800/exceptionLog"); }
			set { mExceptionLogUrl = value; }
		}

		private static string Read(string key, string defaultValue)
		{
			if (mLoaded == null)
			{
				mLoaded = Load();
			}
			if (mLoaded.IsObject && mLoaded.Keys.Contains(key) && mLoaded[key] != null && mLoaded[key].IsString)
			{
				return (string)mLoaded[key];
			}
			return defaultValue;
		}

		private static JsonData Load()
		{
			try
			{
				TextAsset asset = UnityEngine.Resources.Load(ResourceName) as TextAsset;
				if (asset != null)
				{
					JsonData data = JsonMapper.ToObject(asset.text);
					if (data != null && data.IsObject)
					{
						return data;
					}
				}
			}
			catch (Exception e)
			{
				GameLogger.ErrorLog("server settings: " + e.Message);
			}
			JsonData empty = new JsonData();
			empty.SetJsonType(JsonType.Object);
			return empty;
		}
	}
}
