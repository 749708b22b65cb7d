/*
 * Abstract panel drawn over a named background; it adds nothing beyond passing its constructor
 * arguments to the base.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public abstract class GUIAbstractPlatformTopView : GUIBackgroundLayoutPanel
    {

        public GUIAbstractPlatformTopView(PrivotiaApplicationBase app, string name, string layoutName, string backgroundName)
            : base(app, name, layoutName, backgroundName)
        {

        }
    }
}
