using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Raised once the login succeeded and the customer data is in place.
	/// </summary>
	public class PlatformLoggedInEventArgs : EventArgs
	{
		public PlatformLoggedInEventArgs()
		{
		}
	}
}
