using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LitJson;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The news feeds the platform offers and the download of one feed's document.
	/// </summary>
	public class AppSyndicationReaderModel : AppInnerModelBase
	{
		public AppSyndicationReaderModel(AppMainModel mainModel) : base(mainModel)
		{
		}

		/// <summary>
		/// Raised when the list of feeds may have changed (on each language change, which every
		/// initialization raises too).
		/// </summary>
		public event Action RefreshSyndicationFeed;

		public override void InnerInitialize()
		{
			MainModel.Connection.OnLanguageChanged += (sender, e) => {
				if (RefreshSyndicationFeed != null)
				{
					RefreshSyndicationFeed();
				}
			};
		}

		/// <summary>
		/// The label's news feeds ("syndications" of the server's configuration) that have an
		/// address.
		/// </summary>
		public IEnumerable<AppSyndicationDataObject> GetAvailableSyndications()
		{
			JsonData config = MainModel.Connection.ServerConfig;
			if (config == null || !config.IsObject || !config.ContainsKey("syndications") || !config["syndications"].IsArray)
			{
				return new AppSyndicationDataObject[0];
			}
			return PlatformJsonParser.ToObject<AppSyndicationDataObject[]>(config["syndications"]).Where(f => f != null && !string.IsNullOrEmpty(f.Url));
		}

		/// <summary>
		/// Downloads the request's feed; the callback gets the request with Result (the XML
		/// document) or Errors.
		/// </summary>
		public void RequestSyndication(AppSyndicationRequest request, Action<AppSyndicationRequest> callback)
		{
			MainModel.App.StartCoroutine(Download(request, callback));
		}

		private IEnumerator Download(AppSyndicationRequest request, Action<AppSyndicationRequest> callback)
		{
			WWW www = new WWW(request.Url);
			yield return www;
			if (www.error != null)
			{
				request.Errors = www.error;
			}
			else
			{
				try
				{
					XmlDocument document = new XmlDocument();
					document.LoadXml(www.text);
					request.Result = document;
				}
				catch (XmlException ex)
				{
					request.Errors = ex.Message;
				}
			}
			if (callback != null)
			{
				callback(request);
			}
		}
	}
}
