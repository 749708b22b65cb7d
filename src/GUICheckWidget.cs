/*
 * Base for input widgets that pair a component with an error label and a V/X status icon. The
 * constructor creates the component through the subclass's CreateComponent, then adds the error
 * label and then the icon. SetCheck picks the V or X sprite for the icon, and ClearError removes
 * the icon sprite and empties the error text.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public abstract class GUICheckWidget<T> : GUIValidationInput where T : GUIComponent
    {
        private GUIImage mIcon;


        protected abstract T CreateComponent(PrivotiaApplicationBase app, String name);

        /// <summary>
        /// Normal and error field sprite names for subclasses; both are assigned at the end of the
        /// constructor.
        /// </summary>
        protected String mFieldDrawableNameNormal;
        protected String mFieldDrawableNameError;

        public GUICheckWidget(PrivotiaApplicationBase app, String name, String layoutName)
            : base(app, name, layoutName)
        {
            
            DefaultMatcher = new GameStretchMatcher();
            // CreateComponent dispatches to the override from inside this constructor, and the
            // name it receives is always the popup field layout.
            AddChild(Field = CreateComponent(app,AppLayoutNames.Unity_Image_Field_Popup));
            Field.TabIndex = 0;
            AddChild(Error = new GUILabel(app, AppLayoutNames.Unity_Label_Error, string.Empty, app.Resources.CheckWidgetErrorFont));
            Error.Alignment = TextAnchor.MiddleLeft;
            Error.TextClip = true;
            try
            {
                AddChild(mIcon = new GUIImage(app, AppLayoutNames.Unity_Image_V, null));
            }
            catch (Exception)
            {
            }

            mFieldDrawableNameNormal = Game.Resources.SpriteSheetCommon.Unity_Image_OpenAccount_Field.Name;
            mFieldDrawableNameError  = Game.Resources.SpriteSheetCommon.Unity_Image_OpenAccount_Field_error.Name;
        }


        public T Field { get; private set; }

        public GUILabel Error { get; private set; }

        /// <summary>
        /// SetErrorText, SetErrorTerm and SetError all pass the term to SetResourceText; none of
        /// them changes the icon.
        /// </summary>
        public void SetErrorText(String term)
        {
            Error.SetResourceText(term);
        }

        public void SetErrorTerm(String term)
        {
            Error.SetResourceText(term);
        }

        public void SetCheck(bool isV)
        {
            if (isV)
            {
                mIcon.DrawableName = Game.Resources.SpriteSheetCommon.Unity_Image_V.Name;
            }
            else
            {
                mIcon.DrawableName = Game.Resources.SpriteSheetCommon.Unity_Image_X.Name;
            }
        }

        public void SetError(String term)
        {
            Error.SetResourceText(term);
        }

        public void ClearError()
        {
            mIcon.DrawableName = null;
            Error.Text = String.Empty;
        }
    }
}
