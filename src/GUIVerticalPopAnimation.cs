/*
 * Slides a component vertically between its own place and just past the top or bottom edge of the
 * screen.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class GUIVerticalPopAnimation : GUIComponentAnimation
	{
		bool mIsUp = true;
		bool mReverese = false;
		public GUIVerticalPopAnimation (IGameInterpolator interpolator, bool isUp, bool reverse) : base(interpolator) 
		{
			mIsUp = isUp;
			mReverese = reverse;
		}
		
		protected override void OnAnimationStart (GUIComponent comp)
		{
			base.OnAnimationStart (comp);
		}
		
		protected override void Apply (GUIComponent component, float amount)
		{
			// Unless reverse is set, the amount is flipped, so progress 0 starts off screen and 1
			// ends in place; with reverse set, the component slides out instead.
			if( !mReverese )
				amount = 1f - amount;

			if( mIsUp )
			{
				// Moving up by yMax puts the component's bottom edge at y = 0.
				float translateY = Mathf.Lerp(0f,-component.ScreenPosition.yMax, amount);
				component.Transform = Matrix4x4.TRS( new Vector3( 0, translateY, 0f ), Quaternion.identity, new Vector3(1f,1f,1f) );
			}
			else
			{
				// Moving down by Screen.height − yMin puts the top edge at Screen.height; for
				// example, yMin 300 on an 800-pixel screen moves the component 500.
				float translateY = Mathf.Lerp(0f, Screen.height - component.ScreenPosition.yMin,amount);
				component.Transform = Matrix4x4.TRS( new Vector3( 0, translateY, 0f ), Quaternion.identity, new Vector3(1f,1f,1f) );
			}
		}
		
		public override GUIComponentAnimation Clone (IGameInterpolator interp)
		{
			return new GUIVerticalPopAnimation( interp, mIsUp, mReverese );
		}
	}
}
