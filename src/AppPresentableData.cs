namespace AssemblyCSharp
{
	/// <summary>
	/// One cell of a detail grid: the caption term and the value shown under it.
	/// </summary>
	public class AppPresentableData
	{
		public AppPresentableData(string term, string data)
		{
			Term = term;
			Data = data;
		}

		public string Term
		{
			get; set;
		}

		public string Data
		{
			get; set;
		}
	}
}
