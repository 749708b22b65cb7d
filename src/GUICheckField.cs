/*
 * Text-field form of the check widget. Every constructor chains to the one taking a layout name
 * and an input type; the defaults are the check-field layout and type -1, and that constructor
 * attaches a field input validator. The two factories build masked fields with a black caret and
 * differ only in layout name.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUICheckField : GUICheckWidget<GUIField>
    {
        public GUICheckField(PrivotiaApplicationBase app, String name)
            : this(app, name, -1)
        {
        }


        public GUICheckField(PrivotiaApplicationBase app, String name, int type)
            : this(app, name, AppLayoutNames.Unity_Check_Field, type)
        {
        }


        public GUICheckField(PrivotiaApplicationBase app, String name, String layoutName)
            : this(app, name, layoutName, -1)
        {
        }


        /// <summary>
        /// The type goes straight to GUIFieldInputValidator; -1 is used whenever a caller gives
        /// none.
        /// </summary>
        public GUICheckField(PrivotiaApplicationBase app, String name, String layoutName, int type)
            : base(app, name, layoutName)
        {
            SetInputValidator(new GUIFieldInputValidator(app, Field, Error, type));
        }

        public static GUICheckField CreateCheckPassword(PrivotiaApplicationBase app, String name)
        {
            GUICheckField check = new GUICheckField(app, name, AppLayoutNames.Unity_Check_Field);
            check.Field.Password = true;
            check.Field.SetCaretColor(Color.black);
            return check;
        }

        public static GUICheckField CreatePassword(PrivotiaApplicationBase app, String name)
        {
            GUICheckField check = new GUICheckField(app, name, AppLayoutNames.Unity_Form_Input);
            check.Field.Password = true;
            check.Field.SetCaretColor(Color.black);
            return check;
        }

        /// <summary>
        /// The base constructor calls this before this class's constructor body runs, so the
        /// override must not depend on state set there. It returns a popup-layout field with its
        /// normal and error backgrounds set.
        /// </summary>
        protected override GUIField CreateComponent(PrivotiaApplicationBase app, String name)
        {
            return new GUIField(app, AppLayoutNames.Unity_Image_Field_Popup, app.Resources.CheckFieldFont)
            {
                BackgroundDrawableName = Game.Resources.SpriteSheetCommon.Unity_Image_OpenAccount_Field.Name,
                ErrorBackgroundDrawableName = Game.Resources.SpriteSheetCommon.Unity_Image_OpenAccount_Field_error.Name
            };
        }
    }
}
