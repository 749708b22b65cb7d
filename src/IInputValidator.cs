namespace AssemblyCSharp
{
	/// <summary>
	/// Checks one input. IsValid only answers; Apply also shows the result (error text and error
	/// background) on the input.
	/// </summary>
	public interface IInputValidator
	{
		void Apply();

		bool IsValid();

		void SetDrawableNames(string normal, string error);

		void SetValids(object valids);
	}
}
