/*
 * Builds the My Account screen as a tabbed container with up to three tabs, personal details,
 * funds and withdrawal, over three pages that always exist. Config can hide the funds or
 * withdrawal tab. When it does, the tab positions no longer line up with the fixed page order, so
 * ItemSelected maps ids to pages. Selecting funds can instead open an external deposit page when a
 * redirect is configured. Hiding the container resets the multi-select items.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp {
	public class GUIMyAccountCountainer: GUIMultiselectContainer {
		public GUIMyAccountCountainer(PrivotiaApplicationBase app, string Name) : base(app, Name) {
			// Personal details is selected when the container is built, so it is the starting
			// page.
			MultiSelect.SelectAndInvoke("personalDetails");
			OnVisibleChanged += HandleOnVisibleChanged;
		}

		void HandleOnVisibleChanged() {
			ResetOnlyMultiSelectItems();
		}

		/// <summary>
		/// Tabs are added in the same order as the pages, but hidden ones are skipped. For example,
		/// with deposit hidden, withdrawal is the second tab while its page is still the third.
		/// </summary>
		protected override IGUIMultiSelectItem[] CreateMultiSelectItems() {
			GameFontInfo buttonFontInfo = Game.Resources.MyAccountSelectionButtonFont;
			List<ButtonMultiSelectItem> list = new List<ButtonMultiSelectItem>();
			list.Add(
				new ButtonMultiSelectItem(
					"personalDetails", 
					Game.Resources.SpriteSheetCommon.Unity_Button_TAB_top_bottom.Name,
					Game.Resources.SpriteSheetCommon.Unity_Button_TAB_top_bottom_Active.Name,
					Game.NativeTerms.mobileApps.personalDetails, buttonFontInfo));
			if(!Game.Config.HideDepositOption) {
				list.Add(
					new ButtonMultiSelectItem(
					"funds", 
						Game.Resources.SpriteSheetCommon.Unity_Button_TAB_middle.Name,
						Game.Resources.SpriteSheetCommon.Unity_Button_TAB_middle_Active.Name,
						Game.NativeTerms.mobileApps.depositFunds, buttonFontInfo));
			}
			if(!Game.Config.HideWithdrawalOption) {
				list.Add( 
					new ButtonMultiSelectItem(
					"withdrawal",
					Game.Resources.SpriteSheetCommon.Unity_Button_TAB_top_bottom.Name,
					Game.Resources.SpriteSheetCommon.Unity_Button_TAB_top_bottom_Active.Name,
					Game.NativeTerms.downloadApp.MyAccountWithdrawalRequest, buttonFontInfo, true));
			}
			return list.ToArray();
		}

		protected override void ItemSelected(MultiSelectItemSelectedEventArgs e) {
			if(e.Id == "funds" && !Game.Config.HideDepositOption) {
				// A null, empty or "-" redirect value means no redirect, and the in-app funds page
				// is used.
				if( Game.Config.UnsecureDepositeRedirect!=null && Game.Config.UnsecureDepositeRedirect != "-" && Game.Config.UnsecureDepositeRedirect != string.Empty) {
					string extra = string.Empty;
					if(Game.Model.Config.UnsecureDepositeRedirectIncludeCustomerId) {
						// For example, with the flag on and customer id 42, "?customerId=42" is
						// appended to the configured address. The Value access assumes the
						// customer id is set.
						extra += string.Concat("?customerId=", Game.Model.CustomerSpecificData.id.Value);
					}
					Application.OpenURL(Game.Config.UnsecureDepositeRedirect + extra);
				} else {
					// Passing e unchanged works because, when the funds tab is shown, its position
					// matches the funds page's position in the page array.
					base.ItemSelected(e);
				}
			} else if (e.Id == "withdrawal" && !Game.Config.HideWithdrawalOption) {
				// Ids of hidden tabs are ignored even if raised, so config stays in force here
				// too. Its page is the third whether or not the funds tab is shown.
				base.ItemSelected(new MultiSelectItemSelectedEventArgs(e.Id, 2));
			} else if(e.Id == "personalDetails") {
				base.ItemSelected(e);
			}
		}

		protected override GUIComponent[] CreateMultiSelectComponents() {
			// One matcher instance is shared by all three pages. The two anchors passed true
			// differ from the two that were not.
			IGameLayoutScreenMatcher matcher =  new AppDeskMatcher(
				new GameCustomAnchorMatcher(new Vector2(0f,0f),true),
				new GameCustomAnchorMatcher(new Vector2(0f,0f),true),
				new GameCustomAnchorMatcher(new Vector2(1f,1f)),
				new GameCustomAnchorMatcher(new Vector2(1f,1f)));
			// The page order (personal details, funds, withdrawal) is fixed and must stay in step
			// with the page indices that ItemSelected uses.
			GUIComponent[] pages = new GUIComponent[]{new GUIPersonalDetailsContainer(Game), new GUIDepositeFunds(Game), new GUIWithdrawalContainer(Game)};
			foreach (var item in pages) {
				if(item != null)
				item.OverrideMatcher = matcher;
			}
			return pages;
		}
	}
}
