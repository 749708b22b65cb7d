using System;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The program's log: every line goes to the engine's console through UnityEngine.Debug; debug
	/// lines start with "debug:", errors go out as the engine's errors. ReportToServer also posts a
	/// report to the exception log service.
	/// </summary>
	public static class GameLogger
	{
		public static void Log(string message)
		{
			Debug.Log(message);
		}

		public static void DebugLog(string message)
		{
			Debug.Log("debug: " + message);
		}

		/// <summary>
		/// A message with the value it is about, for example ("streamer url", url).
		/// </summary>
		public static void DebugLog(string message, object data)
		{
			Debug.Log("debug: " + message + ": " + (data == null ? "null" : data.ToString()));
		}

		/// <summary>
		/// Takes any value; one caller passes an option id (a number).
		/// </summary>
		public static void ErrorLog(object message)
		{
			Debug.LogError(message == null ? "null" : message.ToString());
		}

		/// <summary>
		/// Writes what the device is, as the exception reports send it, when the streamer has to
		/// start over.
		/// </summary>
		public static void LogSystemInfo()
		{
			Log("system: processor " + SystemInfo.processorType
				+ ", graphics " + SystemInfo.graphicsDeviceName + " (" + SystemInfo.graphicsMemorySize + " MB)"
				+ ", OS " + SystemInfo.operatingSystem
				+ ", memory " + SystemInfo.systemMemorySize + " MB"
				+ ", screen " + Screen.width + "/" + Screen.height);
		}

		/// <summary>
		/// Reports a problem to the exception log service (ServerSettings.ExceptionLogUrl) through
		/// ExceptionSender, on the running application's coroutines. level is the severity written
		/// to the local log; logLocally also writes message and details there. With no application
		/// running the report is only logged.
		/// </summary>
		public static void ReportToServer(string message, string details, int level, bool logLocally)
		{
			if (logLocally)
			{
				ErrorLog("report (level " + level + "): " + message + " " + details);
			}
			PrivotiaApplicationBase app = MonoBehaviour.FindObjectOfType<PrivotiaApplicationBase>();
			if (app == null || app.Model == null)
			{
				ErrorLog("report not sent, no application: " + message);
				return;
			}
			try
			{
				new ExceptionSender().SendExceptionLog(message, details, app, ServerSettings.ExceptionLogUrl);
			}
			catch (Exception e)
			{
				// The snapshot reads the logged-in customer; without one there is nothing to send.
				ErrorLog("report not sent: " + e.Message);
			}
		}
	}
}
