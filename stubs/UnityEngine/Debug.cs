// Stand-in for UnityEngine.Debug: log lines go to the player's console (standard output), one "log ..." line each.
namespace UnityEngine
{
	public static class Debug
	{
		private static readonly object mLock = new object();

		public static void Log(object message)
		{
			Write("", message);
		}

		public static void LogError(object message)
		{
			Write("error: ", message);
		}

		public static void LogException(System.Exception exception)
		{
			Write("exception: ", exception);
		}

		private static void Write(string prefix, object message)
		{
			lock (mLock)
			{
				System.Console.Out.WriteLine("log " + prefix + (message == null ? "Null" : message.ToString()));
				System.Console.Out.Flush();
			}
		}
	}
}
