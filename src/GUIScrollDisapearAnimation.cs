/*
 * Disappear animation: collapses a component along one axis about a pivot while fading it out. Its
 * constructor takes center before vertical, the reverse of the appear animation's order.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class GUIScrollDisapearAnimation  : GUIComponentAnimation
	{
		private Vector2 mCenter;
		private bool mVertical;
		float mInitialAlpha;

		public GUIScrollDisapearAnimation (IGameInterpolator interpolator, Vector2 center, bool vertical) : base( interpolator )
		{
			mCenter = center;
			mVertical = vertical;
		}
		
		protected override void OnAnimationStart (GUIComponent comp)
		{
			// The alpha at the start is recorded so the fade works from it.
			mInitialAlpha = comp.Alpha;
		}

		protected override void Apply (GUIComponent component, float amount)
		{
			// Flipped so that progress 0 is full size and progress 1 is collapsed.
			amount = 1f - amount;

			float clampedAmount = Math.Max( amount, 0.001f );
			var translateToCenter = GameCommon.InterpolateInRect( component.Position, mCenter );
			
			Matrix4x4 transformMatrix0 = Matrix4x4.TRS( translateToCenter, Quaternion.identity, new Vector3(1f,1f,1f) );
			Matrix4x4 transformMatrix1 = Matrix4x4.TRS( -translateToCenter, Quaternion.identity, new Vector3(1f,1f,1f) );
			
			Matrix4x4 transformMatrix;
			if( mVertical )
				transformMatrix = transformMatrix0 * Matrix4x4.Scale( new Vector3( 1f, clampedAmount, 1f ) ) * transformMatrix1;
			else
				transformMatrix = transformMatrix0 * Matrix4x4.Scale( new Vector3( clampedAmount, 1f, 1f ) ) * transformMatrix1;
			
			component.Transform = transformMatrix;
			// Doubling the remaining size holds the alpha through the first half, then fades it
			// out. With a starting alpha of 1, progress 0.25 gives min(1.5, 1) = 1, and progress
			// 0.75 gives 0.5.
			component.Alpha = Math.Min(clampedAmount * 2f * mInitialAlpha, 1);

		}
		
		public override GUIComponentAnimation Clone (IGameInterpolator interp)
		{
			return new GUIScrollDisapearAnimation (interp, mCenter, mVertical);
		}
	}
}
