namespace AssemblyCSharp
{
	/// <summary>
	/// Source of the texts of the current language, keyed by term.
	/// </summary>
	public interface IGameLanguageResource
	{
		/// <summary>The text of the term, or the term itself when it is unknown.</summary>
		string GetByKey(string key);

		/// <summary>True when the term has a non-blank text.</summary>
		bool HasKey(string key);
	}
}
