using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Raised by a GUIMultiSelect when an item is chosen: the item's id and its index in the bar.
	/// </summary>
	public class MultiSelectItemSelectedEventArgs : EventArgs
	{
		public MultiSelectItemSelectedEventArgs(string id, int index)
		{
			Id = id;
			Index = index;
		}

		public string Id { get; private set; }

		public int Index { get; private set; }
	}
}
