using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The information column beside the desk: the calendar widget (today's date on the platform's
	/// clock, shown only while the platforms are on and the configuration enables it), the news
	/// reader, and the FAQ (typing filters the questions, picking one shows its answer; the FAQ
	/// of each language is loaded once).
	/// </summary>
	public class GUIInfoContainer : GUILayoutPanel, IMVCItem
	{
		/// <summary>
		/// The layout document of the column.
		/// </summary>
		public const string InfoLayoutName = "Unity_Container_Info";

		private const string FaqCaption = "FAQ";

		private GUILabel mCalendar;
		private GUISyndicationReader mNews;
		private GUIInfoContainerCaption mFaqCaption;
		private GUIFaqSearch mFaqSearch;
		private GUILabel mFaqAnswer;
		private FaqData mFaq;
		private Dictionary<string, FaqData> mFaqs = new Dictionary<string, FaqData>();
		private string mShownDate;

		/// <summary>
		/// The column takes the space its override matcher gives it (set by the main screen), so it
		/// is added under the panel-filling name.
		/// </summary>
		public GUIInfoContainer(PrivotiaApplicationBase app) : base(app, GUILayoutPanel.FillName, InfoLayoutName)
		{
			AddChild(mCalendar = new GUILabel(app, AppLayoutNames.Unity_Container_Time, string.Empty, app.Resources.TimeContainerDateFont));
			mCalendar.Alignment = TextAnchor.MiddleCenter;
			AddChild(mNews = new GUISyndicationReader(app, AppLayoutNames.Unity_Container_News));
			AddChild(mFaqCaption = new GUIInfoContainerCaption(app, AppLayoutNames.Unity_Faq_Caption, app.Resources.NewsContainerCaptionFont));
			mFaqCaption.Label.Text = FaqCaption;
			AddChild(mFaqSearch = new GUIFaqSearch(app));
			AddChild(mFaqAnswer = new GUILabel(app, AppLayoutNames.Unity_Label_Text, string.Empty, app.Resources.DefaultFont));
			mFaqAnswer.Alignment = TextAnchor.UpperLeft;
			mFaqAnswer.WordWrap = true;
			mFaqSearch.InputCombo.ItemSelected += QuestionSelected;
			mFaqSearch.InputCombo.InnerItem.Selected.ToogleLabel(false);
			mFaqSearch.InputCombo.Items.Filter += FaqFilter;
			mFaqSearch.InputCombo.InnerItem.Selected.TextChanged += FaqTyped;
		}

		/// <summary>
		/// The calendar widget; the platform container hides it while the platforms are off.
		/// </summary>
		public GUIComponent WidgetCalendar
		{
			get
			{
				return mCalendar;
			}
		}

		public void Initialize()
		{
			mCalendar.Visible = false;
			Game.Model.Connection.OnInitialized += ConnectionInitialized;
			Game.Model.Connection.OnLanguageChanged += LanguageChanged;
		}

		/// <summary>
		/// The server's configuration is in place now: the widget shows if it enables candles and
		/// the desk (with the platforms) is the page shown.
		/// </summary>
		private void ConnectionInitialized(object sender, EventArgs e)
		{
			mCalendar.Visible = Game.Model.Config.ShowCandle && ((PrivotiaApplication)Game).MainScreen.Desk.Visible;
		}

		/// <summary>
		/// The date is written again only when the platform's day changes.
		/// </summary>
		protected override void Update()
		{
			base.Update();
			if (!mCalendar.Visible || Game.Model.Connection == null || Game.Model.Connection.Time == null)
			{
				return;
			}
			string date = Game.Model.Connection.Time.Now.ToString("dddd, d MMMM yyyy", CultureInfo.InvariantCulture);
			if (date != mShownDate)
			{
				mShownDate = date;
				mCalendar.Text = date;
			}
		}

		/// <summary>
		/// Shows the FAQ of the new language: the kept one, else it is asked for (once while the
		/// request runs).
		/// </summary>
		private void LanguageChanged(object sender, EventArgs e)
		{
			IPlatformConnection connection = Game.Model.Connection;
			string language = connection.CurrentLanguage ?? string.Empty;
			if (!mFaqs.TryGetValue(language, out mFaq))
			{
				mFaq = mFaqs[language] = new FaqData();
			}
			if (mFaq.InnerData != null)
			{
				FaqLoaded(mFaq);
			}
			else if (!mFaq.IsRequestInProgress())
			{
				connection.TakeAction(new GetFaqAction(mFaq, FaqLoaded, connection));
			}
		}

		private void FaqTyped(object sender, EventArgs e)
		{
			mFaqSearch.InputCombo.Items.InvokeFilter();
		}

		/// <summary>
		/// The typed text hides the questions that do not contain it (ignoring case).
		/// </summary>
		private void FaqFilter(GUIScrollList.FilterItemResult result)
		{
			string text = mFaqSearch.InputCombo.InnerItem.Selected.Text;
			GUILabel question = result.Component as GUILabel;
			result.Value = !string.IsNullOrEmpty(text) && question != null
				&& question.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) < 0;
		}

		/// <summary>
		/// Lists the questions (each item's tag is its answer); a failed or late request changes
		/// nothing.
		/// </summary>
		private void FaqLoaded(FaqData faq)
		{
			if (faq == null || faq != mFaq || faq.InnerData == null || !faq.InnerData.IsArray)
			{
				return;
			}
			List<KeyValuePair<object, string>> questions = new List<KeyValuePair<object, string>>();
			for (int i = 0; i < faq.InnerData.Count; i++)
			{
				string question = Text(faq.InnerData[i], "question");
				if (question.Length > 0)
				{
					questions.Add(new KeyValuePair<object, string>(Text(faq.InnerData[i], "answer"), question));
				}
			}
			mFaqSearch.InputCombo.Items.SetItems(ListItemCreator.FromStrings(Game, questions, Game.Resources.DefaultFont), true);
			mFaqAnswer.Text = string.Empty;
		}

		private void QuestionSelected(object sender, GameItemSelectedEventArgs e)
		{
			string answer = e.Item == null ? null : e.Item.Tag as string;
			mFaqAnswer.Text = answer ?? string.Empty;
		}

		/// <summary>
		/// A string member of a FAQ entry, or empty when the entry has none.
		/// </summary>
		private static string Text(JsonData entry, string key)
		{
			if (entry == null || !entry.IsObject || !entry.ContainsKey(key) || entry[key] == null)
			{
				return string.Empty;
			}
			return entry[key].IsString ? (string)entry[key] : entry[key].ToString();
		}
	}
}
