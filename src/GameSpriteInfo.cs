using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// A sprite entry set by the designer; the name is the drawable name the resource manager
	/// loads.
	/// </summary>
	[Serializable]
	public class GameSpriteInfo
	{
		public string Name;
	}
}
