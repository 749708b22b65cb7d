/*
 * Abstract platform container split into a top view and a graph view, which subclasses supply
 * through the two factory methods. ShutDown and TurnOn forward to the graph view.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public abstract class GUISplitPlatformContainer : GUIAbstractPlatformOptionContainer
    {
        public GUIAbstractPlatformTopView TopView { get; private set; }

        public GUIAbstractPlatformGraphView GraphView { get; private set; }

        protected abstract GUIAbstractPlatformTopView CreateTopView();

        protected abstract GUIAbstractPlatformGraphView CreateGraphView();

        public GUISplitPlatformContainer(PrivotiaApplicationBase app, string name, string layoutName, int maxAssets)
            : base(app, name, layoutName, maxAssets)
        {
            // The factories are called from this base constructor, so a subclass's override runs
            // before that subclass's own constructor body.
            this.AddChild(this.TopView = CreateTopView());
            this.AddChild(this.GraphView = CreateGraphView());
        }

        public override void ShutDown()
        {
            base.ShutDown();
            this.GraphView.ShutDown();
        }

        /// <summary>
        /// Only the graph view is turned on here; the base TurnOn is not called.
        /// </summary>
        public override void TurnOn()
        {
            this.GraphView.TurnOn();
        }
    }

}
