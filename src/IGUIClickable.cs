using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// A control that reports a click with itself as the sender (a tab, a rich button), so a
	/// multi-select can tell which of its items was clicked.
	/// </summary>
	public interface IGUIClickable
	{
		event EventHandler OnClickWithArgs;
	}
}
