namespace AssemblyCSharp
{
	/// <summary>
	/// A term's text as the resource manager hands it out.
	/// </summary>
	public class GameStringResource
	{
		public string Data;

		public GameStringResource(string data)
		{
			Data = data;
		}
	}
}
