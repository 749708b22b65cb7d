using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Builds component animations from GUIAnimationInfo, the way GUITimedInterpolatorFactory builds
	/// interpolators: it keeps one prototype per GUIAnimationType and clones it with an interpolator
	/// made from the info. This is what PrivotiaApplicationBase.CreateAnimation calls.
	/// </summary>
	public class GUIAnimationFactory
	{
		private Dictionary<GUIAnimationType, GUIComponentAnimation> mPrototypes = new Dictionary<GUIAnimationType, GUIComponentAnimation>();
		private GUITimedInterpolatorFactory mInterpolators;

		public GUIAnimationFactory(GUITimedInterpolatorFactory interpolators)
		{
			mInterpolators = interpolators;
			// Prototypes run on ZeroInterpolator; Create gives each clone its own timed one.
			IGameInterpolator zero = new ZeroInterpolator();
			// Scale 1 all the way: the component is left as it is.
			AddEntry(GUIAnimationType.None, new GUIShrinkAnimation(1f));
			AddEntry(GUIAnimationType.FadeIn, new GUIAlphaAnimation(zero, true));
			AddEntry(GUIAnimationType.FadeOut, new GUIAlphaAnimation(zero, false));
			// Unrolls from the top edge down, and rolls back up into it.
			AddEntry(GUIAnimationType.ScrollApearVertical, new GUIScrollApearAnimation(zero, true, new Vector2(0.5f, 0f)));
			AddEntry(GUIAnimationType.ScrollDisapearVertical, new GUIScrollDisapearAnimation(zero, new Vector2(0.5f, 0f), true));
			AddEntry(GUIAnimationType.GrowIn, new GUIShrinkAnimation(zero, 0.8f));
			AddEntry(GUIAnimationType.SlideInFromTop, new GUIVerticalPopAnimation(zero, true, false));
			AddEntry(GUIAnimationType.SlideOutToTop, new GUIVerticalPopAnimation(zero, true, true));
			AddEntry(GUIAnimationType.SlideInFromBottom, new GUIVerticalPopAnimation(zero, false, false));
			AddEntry(GUIAnimationType.SlideOutToBottom, new GUIVerticalPopAnimation(zero, false, true));
		}

		public void AddEntry(GUIAnimationType type, GUIComponentAnimation prototype)
		{
			// Registering a type twice throws, as in GUITimedInterpolatorFactory.
			mPrototypes.Add(type, prototype);
		}

		/// <summary>
		/// A fresh animation for the info. A null info is "None"; a null interpolator gives the end
		/// state at once.
		/// </summary>
		public GUIComponentAnimation Create(GUIAnimationInfo info)
		{
			if (info == null)
			{
				return mPrototypes[GUIAnimationType.None].Clone(new ZeroInterpolator());
			}
			IGameInterpolator interpolator;
			if (info.Interpolator == null)
			{
				interpolator = new ZeroInterpolator();
			}
			else
			{
				interpolator = mInterpolators.Create(info.Interpolator);
			}
			// Throws KeyNotFoundException for a type with no registered prototype.
			return mPrototypes[info.Type].Clone(interpolator);
		}
	}
}
