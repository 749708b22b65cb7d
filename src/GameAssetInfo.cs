namespace AssemblyCSharp
{
	/// <summary>
	/// Holds fixed asset metadata: numeric and string ids, a drawable name and a tag name.
	/// PresentableName starts out equal to the string id.
	/// </summary>
	public class GameAssetInfo
	{
		public string TagName {get; private set;}
		public int IntID {get; private set;}
		public string ID{get; private set;}
		public string PresentableName{get; private set;}
		public string DrawableName{get; private set;}
		
		public GameAssetInfo (int intID, string id, string drawable, string tagName)
		{
			IntID = intID;
			ID = id;
			PresentableName = id;
			DrawableName = drawable;
			TagName = tagName;
		}
	}
}
