namespace AssemblyCSharp
{
	/// <summary>
	/// Marks an object that the connection fills from a JSON reply: every public property whose
	/// name is a key of the JSON object receives that key's value (private setters included).
	/// </summary>
	public interface IJsonParsable
	{
	}
}
