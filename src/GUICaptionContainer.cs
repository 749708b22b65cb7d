/*
 * Shows a row of caption labels built from a sequence of resource keys; the shorter constructors
 * chain down, supplying the default layout and font. ResetValues detaches every label, switches
 * the layout, then reuses existing labels by position and creates new ones as more captions are
 * needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace AssemblyCSharp
{

    public class GUICaptionContainer : GUIBackgroundLayoutPanel
    {

        IEnumerable<string> mData;
        List<GUILabel> mLabels = new List<GUILabel>();

        GameFontInfo mFontInfo = null;

        public GUICaptionContainer(PrivotiaApplicationBase app, string name, IEnumerable<string> data)
            : this(app, name, AppLayoutNames.Unity_Layout_Captions_Binary, data)
        {
        }
        public GUICaptionContainer(PrivotiaApplicationBase app, string name, string layoutName, IEnumerable<string> data)
            : this(app, name, layoutName, data, app.Resources.PositionListCaptionFont)
        {
        }
        public GUICaptionContainer(PrivotiaApplicationBase app, string name, string layoutName, IEnumerable<string> data, GameFontInfo info)
            : base(app, name, layoutName, null)
        {
            mFontInfo = info;
            ResetValues(data, layoutName);
        }

        public override void OnLayout(Rect newPosition)
        {
            base.OnLayout(newPosition);
        }

        public void ResetValues(IEnumerable<string> data, string layout)
        {
            mData = data;
            // Labels are detached but kept in mLabels, so later calls reuse them instead of
            // creating new ones.
            for (int i = 0; i < mLabels.Count; ++i)
            {
                RemoveChild(mLabels[i]);
            }
            int index = 0;
            ChangeLayout(layout);
            foreach (string element in mData)
            {
                
                if (index >= mLabels.Count)
                {
                    // Any exception while creating or adding a new label ends the loop; captions
                    // already placed stay, and the remaining strings are dropped.
                    try
                    {
                        // Names count from one: index 0 gives "Unity_Caption_1".
                        string name = "Unity_Caption_" + (index + 1);
                        GUILabel label = new GUILabel(Game, name, string.Empty, mFontInfo);
                        AddChild(label);
                        mLabels.Add(label);
                        label.SetResourceText(element);
                    }
                    catch
                    {
                        break;
                    }
                }
                else
                {
                    GUILabel lab = mLabels[index];
                    // When the new data is shorter, surplus labels from an earlier call stay
                    // detached.
                    if (!ContainsChild(lab))
                    {
                        AddChild(lab);
                    }
                    lab.SetResourceText(element);
                    lab.Visible = true;
                }
                
                index++;
            }
        }
    }
}
