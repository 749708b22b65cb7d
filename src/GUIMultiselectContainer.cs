using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Tabs over pages: a GUIMultiSelect of the items CreateMultiSelectItems gives, and the pages
	/// CreateMultiSelectComponents gives (the page of item i at index i). Selecting a tab shows its
	/// page and hides the others (ItemSelected, which derived classes override to filter or do
	/// more). Both are made by this constructor.
	/// </summary>
	public class GUIMultiselectContainer : GUILayoutPanel
	{
		private GUIComponent[] mPages;

		public GUIMultiselectContainer(PrivotiaApplicationBase app, string name) : base(app, name)
		{
			AddChild(MultiSelect = new GUIMultiSelect(app, AppLayoutNames.Unity_Multiselect_Tabs_Left, CreateMultiSelectItems()));
			mPages = CreateMultiSelectComponents();
			foreach (GUIComponent page in mPages)
			{
				if (page != null)
				{
					page.Visible = false;
					AddChild(page);
				}
			}
			MultiSelect.OnItemSelected += (sender, e) => ItemSelected(e);
			OnVisibleChanged += RefreshShownPage;
		}

		/// <summary>
		/// The page on show reads its data again each time the container or the page is shown.
		/// </summary>
		private void RefreshShownPage()
		{
			foreach (GUIComponent page in mPages)
			{
				if (Visible && page != null && page.Visible)
				{
					page.RefreshData();
				}
			}
		}

		public GUIMultiSelect MultiSelect { get; private set; }

		protected virtual IGUIMultiSelectItem[] CreateMultiSelectItems()
		{
			return new IGUIMultiSelectItem[0];
		}

		protected virtual GUIComponent[] CreateMultiSelectComponents()
		{
			return new GUIComponent[0];
		}

		/// <summary>
		/// Shows the selected item's page and hides the others.
		/// </summary>
		protected virtual void ItemSelected(MultiSelectItemSelectedEventArgs e)
		{
			for (int i = 0; i < mPages.Length; i++)
			{
				if (mPages[i] != null)
				{
					mPages[i].Visible = i == e.Index;
				}
			}
			RefreshShownPage();
		}

		/// <summary>
		/// Makes the tabs again (the settings may have changed which exist); the pages stay.
		/// </summary>
		public void ResetOnlyMultiSelectItems()
		{
			MultiSelect.ResetItems(CreateMultiSelectItems());
		}
	}
}
