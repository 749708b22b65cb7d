/*
 * Scales a component about its screen-space center, from a factor of mScale at progress 0 to
 * normal size at progress 1.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class GUIShrinkAnimation : GUIComponentAnimation
	{
		float mScale;

		public GUIShrinkAnimation (IGameInterpolator interpolator, float scale) : base( interpolator )
		{
			mScale = scale;
		}		

		public GUIShrinkAnimation (float scale) 
		{
			mScale = scale;
		}		
		
		protected override void OnAnimationStart (GUIComponent comp)
		{
			base.OnAnimationStart (comp);
		}
		
		protected override void Apply (GUIComponent comp, float amount)
		{
			// Mathf.Lerp clamps progress to 0..1; with mScale 0.5, progress 0.5 gives a scale of
			// 0.75.
			float scale = Mathf.Lerp (mScale, 1f, amount);
			var translatePos = comp.ScreenPosition.center;

			
			// Translating the center to the origin, scaling, then translating back leaves the
			// center in place.
			Matrix4x4 matrix0 = Matrix4x4.TRS( translatePos, Quaternion.identity, new Vector3(1f,1f,1f) );
			Matrix4x4 matrix1 = Matrix4x4.TRS( -translatePos, Quaternion.identity, new Vector3(1f,1f,1f) );
			
			comp.Transform = 
					matrix0 *
					Matrix4x4.Scale( new Vector3( scale, scale, 1f ) ) * 
					matrix1;
		}
		
		public override GUIComponentAnimation Clone (IGameInterpolator interp)
		{
			return new GUIShrinkAnimation(interp, mScale);
		}
		
	}
}
