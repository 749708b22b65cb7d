using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Serialized description of an animation: which prototype (Type) and the interpolator with
	/// its duration. PrivotiaApplicationBase.CreateAnimation turns it into a GUIComponentAnimation
	/// through GUIAnimationFactory.
	/// </summary>
	[Serializable]
	public class GUIAnimationInfo
	{
		public GUIAnimationType Type;
		public GUIInterpolatorInfo Interpolator;

		public GUIAnimationInfo()
		{
		}

		public GUIAnimationInfo(GUIAnimationType type, GUIInterpolator interpolator, float time)
		{
			Type = type;
			Interpolator = new GUIInterpolatorInfo();
			Interpolator.Type = interpolator;
			Interpolator.Time = time;
		}
	}
}
