namespace AssemblyCSharp
{
	/// <summary>
	/// One allowed value for a validator (SetValids): the repeated password must equal the new one.
	/// </summary>
	public class ValidationSingleName : INameString
	{
		private string mName;

		public ValidationSingleName(string name)
		{
			mName = name;
		}

		public string GetName()
		{
			return mName;
		}
	}
}
