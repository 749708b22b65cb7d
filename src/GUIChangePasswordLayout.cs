/*
 * Builds a change-password panel with three masked input fields (current, new and repeat) in a
 * list, plus a caption label and a message label. The panel switches between an input view and a
 * message view. Each edit to the new-password field re-seeds the repeat field's validator, so the
 * repeat entry is checked against the new password as it stands. CreateRequest packs the three
 * field texts into a request object. SetError reads a JSON object keyed by field name and marks
 * the matching fields with an X icon and an error term, leaving the other fields cleared.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
    public class GUIChangePasswordLayout : GUILayoutPanel
    {
        private GUILabel mChangePasswordLabel;
        /// <summary>
        /// Visible only in message mode; SetMessage shows it and SetInput hides it, while the
        /// caption and list are toggled the opposite way.
        /// </summary>
        private GUILabel mMessage;
        private GUIListPanel mList;

        private GUIDialogButtonLayout mButtons;

        /// <summary>
        /// Each password field gets a validator bound to its own Field and Error label, plus the
        /// same regular/highlighted sprite pair and fonts. The three fields go into mList in tab
        /// order, and mList is added after the caption and message labels.
        /// </summary>
        public GUIChangePasswordLayout(PrivotiaApplicationBase app, String name)
            : base(app, name, AppLayoutNames.Unity_Layout_Password_Dialog)
        {
            mList = new GUIListPanel(app, AppLayoutNames.Unity_Items);
            mList.AddChild(OldPassword = GUICheckField.CreatePassword(app, String.Empty));
            OldPassword.SetInputValidator(new GUIFieldInputValidator(app, OldPassword.Field, OldPassword.Error, AppInputTypes.PasswordInput));
            OldPassword.Field.EmptyText = app.NativeTerms.mobileApps.password;
            OldPassword.Field.BackgroundDrawableName = app.Resources.SpriteSheetCommon.Unity_Field_Regular.Name;
            OldPassword.InputValidator.SetDrawableNames(app.Resources.SpriteSheetCommon.Unity_Field_Regular.Name, app.Resources.SpriteSheetCommon.Unity_Field_Highlighted.Name);
            OldPassword.Field.SetFontInfo(app.Resources.ChangePasswordDialogTextFieldFont);
            OldPassword.Error.SetFontInfo(app.Resources.ChangePasswordDialogTextFieldErrorFont);

            mList.AddChild(NewPassword = GUICheckField.CreatePassword(app, String.Empty));
            NewPassword.SetInputValidator(new GUIFieldInputValidator(app, NewPassword.Field, NewPassword.Error, AppInputTypes.PasswordInput));
            NewPassword.Field.EmptyText = app.NativeTerms.mobileApps.newPassword;
            NewPassword.Field.BackgroundDrawableName = app.Resources.SpriteSheetCommon.Unity_Field_Regular.Name;
            NewPassword.InputValidator.SetDrawableNames(app.Resources.SpriteSheetCommon.Unity_Field_Regular.Name, app.Resources.SpriteSheetCommon.Unity_Field_Highlighted.Name);
            NewPassword.Field.SetFontInfo(app.Resources.ChangePasswordDialogTextFieldFont);
            NewPassword.Error.SetFontInfo(app.Resources.ChangePasswordDialogTextFieldErrorFont);

            // Every edit to the new password refreshes the repeat field's valid set and re-applies
            // validation, so a repeat entry that matched becomes unmatched as soon as the new
            // password changes.
            NewPassword.Field.TextChanged += PasswordChanged;

            mList.AddChild(RepeatPassword = GUICheckField.CreatePassword(app, String.Empty));
            // The repeat field is built with RepeatPasswordInput, unlike the PasswordInput of the
            // other two; its valid set is filled from the new password text in PasswordChanged.
            RepeatPassword.SetInputValidator(new GUIFieldInputValidator(app, RepeatPassword.Field, RepeatPassword.Error, AppInputTypes.RepeatPasswordInput));
            RepeatPassword.Field.EmptyText = app.NativeTerms.mobileApps.repeatNewPassword;
            RepeatPassword.Field.BackgroundDrawableName = app.Resources.SpriteSheetCommon.Unity_Field_Regular.Name;
            RepeatPassword.InputValidator.SetDrawableNames(app.Resources.SpriteSheetCommon.Unity_Field_Regular.Name, app.Resources.SpriteSheetCommon.Unity_Field_Highlighted.Name);
            RepeatPassword.Field.SetFontInfo(app.Resources.ChangePasswordDialogTextFieldFont);
            RepeatPassword.Error.SetFontInfo(app.Resources.ChangePasswordDialogTextFieldErrorFont);

            AddChild(mChangePasswordLabel = new GUILabel(app, AppLayoutNames.Unity_Label_Caption, String.Empty, app.Resources.ChangePasswordDialogCaptionFont));            
            AddChild(mMessage = new GUILabel(app, AppLayoutNames.Unity_Label_Message, String.Empty, app.Resources.ChangePasswordDialogSubCaptionFont));
            AddChild(mList);

            mChangePasswordLabel.SetResourceText(app.NativeTerms.downloadApp.ChangePasswordPopupTitle);
            mChangePasswordLabel.SetFontInfo(app.Resources.ChangePasswordDialogCaptionFont);

            IsTabEndPoint = true;

            // Tab order runs old, new, repeat, which matches the order the fields were added to
            // mList.
            OldPassword.TabIndex = 0;
            NewPassword.TabIndex = 1;
            RepeatPassword.TabIndex = 2;
            
        }

        public GUICheckField OldPassword { get; private set; }
        public GUICheckField NewPassword { get; private set; }
        public GUICheckField RepeatPassword { get; private set; }



        /// <summary>
        /// Replaces the repeat validator's valid list with a single entry holding the current
        /// new-password text, then Apply re-runs validation. For example, typing "abc1" makes
        /// "abc1" the only entry in that set.
        /// </summary>
        private void PasswordChanged(object sender, EventArgs e)
        {
            RepeatPassword.InputValidator.SetValids(new List<INameString>() { new ValidationSingleName(NewPassword.Field.Text) });
            RepeatPassword.InputValidator.Apply();
        }

        /// <summary>
        /// Reads the three texts as they are at call time; no validator is consulted here.
        /// </summary>
        public AppChangePasswordRequestData CreateRequest()
        {
            return new AppChangePasswordRequestData(OldPassword.Field.Text, NewPassword.Field.Text, RepeatPassword.Field.Text);
        }

        /// <summary>
        /// Unlike SetInput, this also removes each field's icon and error text, but it does not
        /// change which widgets are visible.
        /// </summary>
        public void Clear()
        {
            OldPassword.ClearError();
            OldPassword.Field.Text = string.Empty;

            NewPassword.ClearError();
            NewPassword.Field.Text = string.Empty;

            RepeatPassword.ClearError();
            RepeatPassword.Field.Text = string.Empty;
                       
        }

        /// <summary>
        /// Switches back to the input view and blanks the three texts. Icons and error labels are
        /// left as they were, so call Clear as well to reset them.
        /// </summary>
        public void SetInput()
        {
            mMessage.Visible = false;
            mList.Visible = true;
            mChangePasswordLabel.Visible = true;
            OldPassword.Field.Text = string.Empty;
            NewPassword.Field.Text = string.Empty;
            RepeatPassword.Field.Text = string.Empty;
        }

        /// <summary>
        /// If the key is absent, the field's error is cleared. If the key holds an array, its first
        /// element is used, and an empty array gives an empty string. Any other value is cast to a
        /// string. In either of the last two cases the field gets the X icon and the error term.
        /// For example, {"password": ["tooShort"]} passed for NewPassword sets its error to
        /// tooShort.
        /// </summary>
        private void SetCheckField(string postKey, GUICheckField field, IDictionary<string, LitJson.JsonData> dic)
        {
            GameLogger.DebugLog("find");
            LitJson.JsonData jsonData;
            if (!dic.TryGetValue(postKey, out jsonData))
            {
                field.ClearError();
            }
            else
            {
                string error = string.Empty;
                if (jsonData.IsArray)
                {
                    if (jsonData.Count > 0)
                    {
                        error = (string)jsonData[0];
                    }
                }
                else
                {
                    error = (string)jsonData;
                }
                GameLogger.DebugLog("found", error);
                field.SetCheck(false);
                field.Error.SetResourceText(error);
            }
        }

        

        /// <summary>
        /// All three fields are cleared first, so fields not named in data end with no error. The
        /// keys oldPassword, password and repeatPassword map to the old, new and repeat fields in
        /// that order. If an exception is raised, it is logged and any fields not yet processed
        /// stay cleared.
        /// </summary>
        public void SetError(LitJson.JsonData data)
        {
            OldPassword.ClearError();
            NewPassword.ClearError();
            RepeatPassword.ClearError();

            try
            {
                IDictionary<string, LitJson.JsonData> dic = null;
                if (data != null)
                {
                    dic = data.AsDictionary();
                }

                // Logs each key for debugging only and has no effect on the fields.
                foreach (string key in dic.Keys)
                {
                    GameLogger.DebugLog("dickey", key);
                }
                SetCheckField("oldPassword", OldPassword, dic);
                SetCheckField("password", NewPassword, dic);
                SetCheckField("repeatPassword", RepeatPassword, dic);
            }
            catch (Exception e)
            {
                GameLogger.ErrorLog(e.Message);
            }
        }
        /// <summary>
        /// Hides the caption and the field list and shows term as a localized message; SetInput
        /// reverses this.
        /// </summary>
        public void SetMessage(String term)
        {
            mMessage.Visible = true;
            mList.Visible = false;
            mChangePasswordLabel.Visible = false;
            mMessage.SetResourceText(term);
        }
    }
        
}
