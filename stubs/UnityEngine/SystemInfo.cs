// Stand-in for UnityEngine.SystemInfo: facts about the machine the player runs on.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string processorType
		{
			get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture + " x" + System.Environment.ProcessorCount; }
		}

		// There is no graphics device: the stand-in renders nothing.
		public static string graphicsDeviceName { get { return "None"; } }

		public static int graphicsMemorySize { get { return 0; } }

		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }

		// In megabytes, as Unity reports it.
		public static int systemMemorySize
		{
			get { return (int)(System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
		}
	}
}
