namespace AssemblyCSharp
{
	/// <summary>
	/// The animation prototypes GUIAnimationFactory holds, named by what they do to the component.
	/// </summary>
	public enum GUIAnimationType
	{
		None,
		FadeIn,
		FadeOut,
		ScrollApearVertical,
		ScrollDisapearVertical,
		GrowIn,
		SlideInFromTop,
		SlideOutToTop,
		SlideInFromBottom,
		SlideOutToBottom
	}
}
