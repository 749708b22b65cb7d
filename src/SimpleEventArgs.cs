using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Event arguments carrying one string, for example "Canceled" on a position data refresh.
	/// </summary>
	public class SimpleEventArgs : EventArgs
	{
		public SimpleEventArgs(string arg)
		{
			Arg = arg;
		}

		public string Arg
		{
			get;
			private set;
		}
	}
}
