/*
 * Panel with a description label and a next-option label, plus a fill-sized button whose clicks
 * are forwarded through OnClick. Each time the panel becomes visible, the next label and the
 * button are shown only if the parent reports a next option.
 */
using System;

using UnityEngine;

namespace AssemblyCSharp
{
    public class GUINextOptionContainer : GUILayoutPanel
    {
        private GUIImage mBackground;
        private GUILabel mDescription;
        private GUILabel mNextOption;
        GUIButton mAll;
        GUIContainerPlatformBinary mParent;

        public event Action OnClick;

        public GUINextOptionContainer(PrivotiaApplicationBase app, GUIContainerPlatformBinary parent)
            : base(app, AppLayoutNames.Unity_Binary_Label_Payout, AppLayoutNames.Unity_Binary_Label_Next_Option)
        {
            AddChild(mBackground = new GUIImage(app, "Fill", app.Resources.SpriteSheetCommon.Layout.Name));
            AddChild(mDescription = new GUILabel(app,AppLayoutNames.Unity_Label_Text,string.Empty,app.Resources.NextOptionContainerFont));
            AddChild(mNextOption = new GUILabel(app, AppLayoutNames.Unity_Button_Nextoption,
                string.Empty, app.Resources.NextOptionContainerNextOptionFont));
            // Laid out with "Fill", so a click anywhere on the panel reaches onClick.
            AddChild(mAll = new GUIButton(app, "Fill", null));

            mNextOption.BackgroundColor = Color.white;
            mNextOption.BackgroundDrawableName = app.Resources.SpriteSheetCommon.Unity_Button_Nextoption.Name;
            mNextOption.SetResourceText(app.NativeTerms.mobileApps.next);
            mDescription.SetResourceText(app.NativeTerms.mobileApps.optionSaleEnd);
            mDescription.WordWrap = true;
            mAll.OnClick += onClick;
            OnVisibleChanged += visibleChanged;
            mParent = parent;
        }

        void visibleChanged()
        {
            // Without a parent the children keep their current visibility.
            if (mParent == null)
            {
                return;
            }
            // Hiding changes nothing; the check runs again on the next show, since the parent's
            // answer can change in between.
            if (Visible)
            {
                if (mParent.HasNextOption())
                {
                    mNextOption.Visible = true;
                    mAll.Visible = true;
                }
                else
                {
                    mNextOption.Visible = false;
                    mAll.Visible = false;
                }

            }
        }

        void onClick()
        {
            // With no subscriber the click is ignored.
            if (OnClick != null)
            {
                OnClick();
            }
        }
    }
}
