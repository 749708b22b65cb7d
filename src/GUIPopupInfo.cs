using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Serialized popup settings given to GUIComponent.MakePopup: the group (popups of a higher
	/// group are drawn above those of a lower one, the loading overlay uses 50) and the animations
	/// run when the popup opens and closes.
	/// </summary>
	[Serializable]
	public class GUIPopupInfo
	{
		public int Group;
		public GUIAnimationInfo PopAnimation;
		public GUIAnimationInfo PopBackAnimation;

		public GUIPopupInfo()
		{
		}

		public GUIPopupInfo(int group, GUIAnimationInfo popAnimation, GUIAnimationInfo popBackAnimation)
		{
			Group = group;
			PopAnimation = popAnimation;
			PopBackAnimation = popBackAnimation;
		}
	}
}
