using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// A platform error and the module it belongs to, for example "Login".
	/// </summary>
	public class PlatformErrorEventArgs : EventArgs
	{
		public PlatformErrorEventArgs(string errorModule, string message)
		{
			ErrorModule = errorModule;
			Message = message;
		}

		public string ErrorModule
		{
			get;
			private set;
		}

		public string Message
		{
			get;
			private set;
		}
	}
}
