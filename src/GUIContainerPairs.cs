/*
 * A binary platform variant named "pairs" that differs from the base container only in its side
 * container, which supplies pairs-style call and put buttons.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIContainerPairs : GUIContainerPlatformBinary
    {
        public GUIContainerPairs(PrivotiaApplicationBase app, string name, AppBinaryGame game)
            :base(app, name, game)
        {

        }

        /// <summary>
        /// The base constructor calls this before the rest of its setup, so the pairs side
        /// container gets this container as its parent from the start.
        /// </summary>
        protected override GUIBinarySideContainerBase CreateSideContainer(PrivotiaApplicationBase app)
        {
            return new GUIPairsPlatformSideContainer(app, this);
        }

        public override string PlatfromName
        {
            get { return "pairs"; }
        }

        protected override GUIAbstractPlatformGraphView CreateGraphView()
        {
            return base.CreateGraphView();
        }
    }
}
