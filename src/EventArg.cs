using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Event arguments carrying one value, for example the "sessionLost" reason of a logout.
	/// </summary>
	public class EventArg<T> : EventArgs
	{
		public EventArg(T data)
		{
			Data = data;
		}

		public T Data
		{
			get;
			private set;
		}
	}
}
