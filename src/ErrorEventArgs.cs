using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// An error message, with the exception behind it when there is one. Input validators and the
	/// streamer's socket client both raise it.
	/// </summary>
	public class ErrorEventArgs : EventArgs
	{
		public ErrorEventArgs(string message)
		{
			Message = message;
		}

		public ErrorEventArgs(string message, Exception exception)
		{
			Message = message;
			Exception = exception;
		}

		public string Message
		{
			get;
			private set;
		}

		public Exception Exception
		{
			get;
			private set;
		}
	}
}
