namespace AssemblyCSharp
{
	/// <summary>
	/// The side column of the binary, long-term and sixty-second platforms (pairs has its own with
	/// the paired assets on the buttons).
	/// </summary>
	public class GUIBinaryPlatformSideContainer : GUIBinarySideContainerBase
	{
		public GUIBinaryPlatformSideContainer(PrivotiaApplicationBase app, GUIContainerPlatformBinary platform)
			: base(app, AppLayoutNames.Unity_PAIRS_Container_Take_Position, platform)
		{
		}
	}
}
