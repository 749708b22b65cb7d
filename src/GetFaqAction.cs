using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Fetches the questions and answers of the FAQ page, in the current language, into the given
	/// FaqData (its InnerData gets the reply's list). The item is marked as in progress while the
	/// request runs, so a caller can skip a second fetch; the callback gets the item, or null when
	/// the request failed.
	/// </summary>
	public class GetFaqAction : TakePlatformActionBase
	{
		private FaqData mFaq;
		private Action<FaqData> mCallback;

		public GetFaqAction(FaqData faq, Action<FaqData> callback, IPlatformConnection connection)
			: base(connection)
		{
			mFaq = faq;
			mCallback = callback;
		}

		public override bool RequiresLogin
		{
			get { return false; }
		}

		protected override bool IsDerivedValid
		{
			get { return mFaq != null; }
		}

		public override string PlatformName
		{
			get { return "info"; }
		}

		public override string ActionName
		{
			get { return "Faq"; }
		}

		public override bool ForceSecure
		{
			get { return false; }
		}

		public override string FormatUrl(string baseUrl, string toFormat, IPlatformConnection connection)
		{
			return string.Format(toFormat, baseUrl);
		}

		public override bool FillPostForm(HttpEnabledConnection.PlatformRequest form, IPlatformConnection connection)
		{
			mFaq.SetRequestInProgress(true);
			return true;
		}

		public override IJsonParsable CreateResponseObject()
		{
			return mFaq;
		}

		public override bool ProccessResponse(object result, string errors)
		{
			if (mFaq != null)
				mFaq.SetRequestInProgress(false);
			if (mCallback != null)
				mCallback(errors == null && result != null ? mFaq : null);
			return errors == null;
		}
	}
}
