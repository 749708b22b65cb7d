/*
 * Morphs a component toward another component: over the animation, its rect scales and moves
 * toward the target's rect while its alpha blends to the target's alpha. With reverse set, it runs
 * from the target's look back to the component's own.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class GUITransformIntoAnimation : GUIComponentAnimation
	{
		GUIComponent mTransformTo;
		float mStartAlpha;
		float mEndAlpha;
		Vector2 mEndScale;
		Vector2 mEndTranslate;
		bool mReverse = false;

		public GUITransformIntoAnimation (GUIComponent transformTo, IGameInterpolator interpolator, bool reverse) : base( interpolator)
		{
			mReverse = reverse;
			mTransformTo = transformTo;
		}
		
		public GUITransformIntoAnimation (GUIComponent transformTo, IGameInterpolator interpolator) : this( transformTo, interpolator, false )
		{
			
		}
		
		protected override void OnAnimationStart (GUIComponent component)
		{
			base.OnAnimationStart (component);
			
			// Start values are captured once from ModifiedPosition, so later changes to the target
			// are not followed. For example, a 100-wide component moving to a 200-wide target gets
			// an end scale of 2, so progress 0.5 scales it by 1.5.
			mStartAlpha = component.Alpha;
			mEndAlpha = mTransformTo.Alpha;
			
			mEndTranslate = mTransformTo.ModifiedPosition.center - component.ModifiedPosition.center;
			mEndScale = new Vector2( mTransformTo.ModifiedPosition.width / component.ModifiedPosition.width, mTransformTo.ModifiedPosition.height / component.ModifiedPosition.height );
		}

		protected override void Apply (GUIComponent component, float amount)
		{
			if( mReverse )
				amount = 1f - amount;
			
			Vector3 scale = Vector2.Lerp( new Vector2(1,1), mEndScale, amount );
			var translatePos = Vector2.Lerp( new Vector2(0,0), mEndTranslate, amount );
			
			var pivotPoint = component.ScreenPosition.center;
			// Converting the Vector2 to a Vector3 leaves z at 0, which would flatten the matrix,
			// so z is set to 1.
			scale.z = 1;

			// Scale is applied about the pivot, and the translation moves centre to centre.
			component.Transform = Matrix4x4.TRS( pivotPoint + translatePos, Quaternion.identity, scale ) *
				Matrix4x4.TRS( -pivotPoint, Quaternion.identity, new Vector3(1f,1f,1f) );
			
			component.Alpha = Mathf.Lerp( mStartAlpha, mEndAlpha, amount );
		}
		
		public override GUIComponentAnimation Clone (IGameInterpolator interp)
		{
			return new GUITransformIntoAnimation( mTransformTo, interp, mReverse );
		}
	}
}
