using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Fades a component in (alpha 0 to 1) or out (alpha 1 to 0). A fade-in makes the component
	/// visible when it starts; a finished fade-out hides it, so it takes no clicks.
	/// </summary>
	public class GUIAlphaAnimation : GUIComponentAnimation
	{
		private bool mFadeIn;

		public GUIAlphaAnimation(IGameInterpolator interpolator, bool fadeIn) : base(interpolator)
		{
			mFadeIn = fadeIn;
		}

		protected override void OnAnimationStart(GUIComponent component)
		{
			base.OnAnimationStart(component);
			if (mFadeIn)
			{
				component.Visible = true;
			}
		}

		protected override void OnAnimationEnd(GUIComponent component)
		{
			base.OnAnimationEnd(component);
			if (!mFadeIn)
			{
				// Alpha stays 0: callers read it as the shown/hidden state (GUIContainerDesk).
				component.Visible = false;
			}
		}

		protected override void Apply(GUIComponent component, float amount)
		{
			amount = Mathf.Clamp(amount, 0f, 1f);
			component.Alpha = mFadeIn ? amount : 1f - amount;
		}

		public override GUIComponentAnimation Clone(IGameInterpolator interpolator)
		{
			return new GUIAlphaAnimation(interpolator, mFadeIn);
		}
	}
}
