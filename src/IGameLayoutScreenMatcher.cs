using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Maps a component's design rect (from its parent's layout) to its rect on screen, given the
	/// parent's design rect and the parent's rect on screen. A matcher remembers what it last
	/// placed, so another matcher (AppDeskMatcher) can make an edge follow it.
	/// </summary>
	public interface IGameLayoutScreenMatcher
	{
		/// <summary>Places a component and remembers the design and screen rects.</summary>
		Rect Match(Rect design, Rect parentDesign, Rect parentScreen);

		/// <summary>Places a component without remembering anything.</summary>
		Rect Place(Rect design, Rect parentDesign, Rect parentScreen);

		/// <summary>True once Match has placed a component.</summary>
		bool HasResult { get; }

		Rect LastDesign { get; }

		Rect LastScreen { get; }
	}
}
