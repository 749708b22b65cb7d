namespace AssemblyCSharp
{
	/// <summary>
	/// Which of the binary products an option filter serves. The platform sends one list of binary
	/// options; each option's optionType names the product it belongs to.
	/// </summary>
	public enum BinaryMode
	{
		Binary,
		LongTerm,
		Pairs
	}
}
