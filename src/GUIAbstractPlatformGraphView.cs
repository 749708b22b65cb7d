/*
 * Abstract base for a graph panel drawn over a named background; subclasses supply TurnOn,
 * ShutDown and SetAsset, which receives a graph data request, while Initialize does nothing here.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public abstract class GUIAbstractPlatformGraphView : GUIBackgroundLayoutPanel, IMVCItem
    {
        public abstract void TurnOn();
        public abstract void ShutDown();

        public abstract void SetAsset(AppGraphDataRequest request);

        public GUIAbstractPlatformGraphView(PrivotiaApplicationBase app, string name, string layoutName, string backgroundName)
            : base(app, name, layoutName, backgroundName)
        {

        }

        public void Initialize()
        {

        }
    }
}
