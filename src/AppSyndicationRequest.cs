using System.Xml;

namespace AssemblyCSharp
{
	/// <summary>
	/// Request for one news feed: the feed's address in, the syndication document (Result) or an
	/// error text (Errors) out.
	/// </summary>
	public class AppSyndicationRequest
	{
		public AppSyndicationRequest(string url)
		{
			Url = url;
		}

		public string Url
		{
			get; private set;
		}

		public string Errors
		{
			get; set;
		}

		public XmlDocument Result
		{
			get; set;
		}
	}
}
