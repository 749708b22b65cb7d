namespace AssemblyCSharp
{
	/// <summary>
	/// A choice of the banking history's type filter: the shown term and the type sent ("" for
	/// all transactions).
	/// </summary>
	public class TranscationTypeData : INameString
	{
		public TranscationTypeData(string term, string type)
		{
			Term = term;
			Type = type;
		}

		public string Term
		{
			get; private set;
		}

		public string Type
		{
			get; private set;
		}

		public string GetName()
		{
			return Term;
		}
	}
}
