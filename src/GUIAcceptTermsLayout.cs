/*
 * Terms-of-service row for account opening: a link button that opens the terms page for the
 * connection's current language, and a checkbox button that flips its toggled state on each click.
 * The checkbox starts unticked and Clear resets it. The mandatory-fields label is built here and
 * exposed as a property, and SetFontInfo restyles it together with the link.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIAcceptTermsLayout : GUILayoutPanel
    {
        public GUIAcceptTermsLayout(PrivotiaApplicationBase app, string name) : base(app, name, AppLayoutNames.Unity_Checkbox_Terms)
        {
            AllFieldsRequiered = new GUILabel(app, AppLayoutNames.Unity_Label_Mandatory_Field, string.Empty, app.Resources.DefaultLoginErrorFont);
            AllFieldsRequiered.SetResourceText("* All fields are required");
                
            AddChild(TermsLink = new GUIButton(app, AppLayoutNames.Unity_Label_Please_Accept, null));
            AddChild(AccpetTermsCheckBox = new GUIButton(app, AppLayoutNames.Unity_Label_Checkbox, app.Resources.SpriteSheetCommon.Unity_Open_account_check_empty.Name, app.Resources.SpriteSheetCommon.Unity_Open_account_check_Full.Name));
            
            AccpetTermsCheckBox.Toogle(false);
            TermsLink.SetTextResources(app.Resources.DefaultFont, TextAnchor.MiddleLeft, app.NativeTerms.downloadApp.openAccountPleaseAcceptOurTerms);
            TermsLink.OnClick += TermsClick;
            // Each click inverts IsToggled, so two clicks bring the box back to where it was.
            AccpetTermsCheckBox.OnClick += () => AccpetTermsCheckBox.Toogle(!AccpetTermsCheckBox.IsToggled);
        }

        public GUIButton AccpetTermsCheckBox { get; private set; }
        public GUIButton TermsLink { get; private set; }
        public GUILabel AllFieldsRequiered { get; private set; }

        public void Clear()
        {
            AccpetTermsCheckBox.Toogle(false);
        }

        private void TermsClick()
        {
            string lang = Game.Model.Connection.CurrentLanguage;
            // The language is read at click time, so a language change made after construction
            // still picks the matching terms URL.
            UnityEngine.Application.OpenURL(Game.Config.GetTermsUrl(lang));
        }

        public void SetFontInfo(GameFontInfo linkFont, GameFontInfo errorFont)
        {
            this.TermsLink.SetFontInfo(linkFont);
            this.AllFieldsRequiered.SetFontInfo(errorFont);
            this.TermsLink.MakeUnderlined();
        }
    }
}
