// Part of the engine stand-in (no Unity counterpart): one draw recorded during a Repaint pass, for the host to read.
namespace UnityEngine
{
	public class GUIDraw
	{
		// "label" or "texture".
		public string Kind { get; internal set; }
		// On the screen: after GUI.matrix and the open groups' offsets, clipped to the groups.
		public Rect Rect { get; internal set; }
		public string Text { get; internal set; }
		public string TextureName { get; internal set; }
		public float Alpha { get; internal set; }

		public override string ToString()
		{
			System.Globalization.CultureInfo c = System.Globalization.CultureInfo.InvariantCulture;
			string what = TextureName != null ? " name=\"" + TextureName + "\"" : "";
			if (Text != null)
			{
				what += " text=\"" + Text.Replace("\n", "\\n") + "\"";
			}
			string alpha = Alpha < 1f ? string.Format(c, " alpha={0:0.##}", Alpha) : "";
			return string.Format(c, "{0} [{1:0} {2:0} {3:0} {4:0}]{5}{6}", Kind, Rect.x, Rect.y, Rect.width, Rect.height, what, alpha);
		}
	}
}
