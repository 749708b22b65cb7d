/*
 * Combobox form of the check widget: it builds an open-account combobox with left-aligned selected
 * text and validates it through a combobox validator bound to the combo and its error label.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUICheckCombo : GUICheckWidget<GUICombobox>
    {

        public GUICheckCombo(PrivotiaApplicationBase app, String name)
            : base(app, name, AppLayoutNames.Unity_Check_Field)
        {
            SetInputValidator(new GUIComboboxValidator(app, Field, Error));
        }


        protected override GUICombobox CreateComponent(PrivotiaApplicationBase app, String name)
        {
            GUICombobox combo = GUICombobox.CreateOpenAccount(app, name);
            combo.InnerItem.Selected.Alignment = TextAnchor.MiddleLeft;
            return combo;
        }
    }
}
