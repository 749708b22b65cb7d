using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Raised by lists and combo boxes when a row is chosen: the row's index and the row itself.
	/// </summary>
	public class GameItemSelectedEventArgs : EventArgs
	{
		public GameItemSelectedEventArgs(int index, GUIComponent item)
		{
			Index = index;
			Item = item;
		}

		public int Index { get; private set; }

		public GUIComponent Item { get; private set; }
	}
}
