using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Per game: the column captions and caption layouts of the open and expired position lists,
	/// and the factories of their rows.
	/// </summary>
	public interface IGameViewInfo
	{
		string[] Captions { get; }

		string[] ExpiredCaptions { get; }

		string CaptionLayout(int size);

		string ExpiredCaptionLayout(int size);

		List<GUIComponent> CreateOpenPositionsList(int size, PrivotiaApplicationBase app, IEnumerable<AppPlatformPositionBase> positions, GUIScrollList parentList, Dictionary<string, float> positionTimeDic);

		List<GUIComponent> CreateExpiredPositionsList(int size, PrivotiaApplicationBase app, IEnumerable<AppExpiredPositionBase> positions, GUIScrollList parentList);
	}
}
