/*
 * Appear animation: stretches a component along one axis, from almost nothing to full size about a
 * pivot, and fades it in at the same time.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class GUIScrollApearAnimation : GUIComponentAnimation
	{
		private bool mVertical;
		private Vector2 mCenter;
		
		public GUIScrollApearAnimation (IGameInterpolator interp, bool vertical, Vector2 center) : base(interp) {
			mVertical = vertical;
			mCenter = center;
		}
		
		protected override void OnAnimationStart (GUIComponent comp) {
			base.OnAnimationStart (comp);
			// Start and end pin the amount to 0 and 1, so the component begins collapsed and ends
			// at exactly full size whatever the interpolator last returned.
			Apply( comp, 0f );
		}

		protected override void OnAnimationEnd (GUIComponent comp) {
			base.OnAnimationEnd (comp);
			Apply( comp, 1f );
		}
		
		public override GUIComponentAnimation Clone (IGameInterpolator interp) {
			return new GUIScrollApearAnimation( interp, mVertical, mCenter );
		}
		
		protected override void Apply ( GUIComponent component, float amount ) {
			// The 0.001 floor stops the scale from collapsing an axis to zero.
			float clampedAmount = Math.Max( amount, 0.001f );
			var translateToCenter = GameCommon.InterpolateInRect( component.Position, mCenter );
			
			// Moving the pivot to the origin, scaling, then moving back keeps the pivot fixed; the
			// pivot comes from Position and mCenter.
			Matrix4x4 transformMatrix0 = Matrix4x4.TRS( translateToCenter, Quaternion.identity, new Vector3(1f,1f,1f) );
			Matrix4x4 transformMatrix1 = Matrix4x4.TRS( -translateToCenter, Quaternion.identity, new Vector3(1f,1f,1f) );
			
			Matrix4x4 transformMatrix;
			if( mVertical )
				transformMatrix = transformMatrix0 * Matrix4x4.Scale( new Vector3( 1f, clampedAmount, 1f ) ) * transformMatrix1;
			else
				transformMatrix = transformMatrix0 * Matrix4x4.Scale( new Vector3( clampedAmount, 1f, 1f ) ) * transformMatrix1;
			
			component.Transform = transformMatrix;
			// Alpha follows the scale but is capped at 1: 0.4 gives 0.4, and an overshoot to 1.2
			// gives scale 1.2 with alpha 1.
			component.Alpha = Math.Min(clampedAmount, 1);
		}
	}
}
