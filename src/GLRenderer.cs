using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Drawing helpers that work in screen coordinates: a group clips the drawables drawn inside it
	/// to its rect, while their coordinates stay those of the screen (unlike GUI.BeginGroup, which
	/// also moves the origin).
	/// </summary>
	public static class GLRenderer
	{
		private static Stack<Rect> mClips = new Stack<Rect>();

		public static void BeginGroup(Rect position)
		{
			if (mClips.Count > 0)
			{
				Rect outer = mClips.Peek();
				float xMin = Mathf.Max(position.xMin, outer.xMin);
				float yMin = Mathf.Max(position.yMin, outer.yMin);
				position = Rect.MinMaxRect(xMin, yMin, Mathf.Max(xMin, Mathf.Min(position.xMax, outer.xMax)),
					Mathf.Max(yMin, Mathf.Min(position.yMax, outer.yMax)));
			}
			mClips.Push(position);
		}

		public static void EndGroup()
		{
			if (mClips.Count > 0)
			{
				mClips.Pop();
			}
		}

		/// <summary>
		/// Cuts the rect to the open group; false when nothing of it is left to draw.
		/// </summary>
		internal static bool Clip(ref Rect position)
		{
			if (mClips.Count == 0)
			{
				return true;
			}
			Rect clip = mClips.Peek();
			float xMin = Mathf.Max(position.xMin, clip.xMin);
			float yMin = Mathf.Max(position.yMin, clip.yMin);
			float xMax = Mathf.Min(position.xMax, clip.xMax);
			float yMax = Mathf.Min(position.yMax, clip.yMax);
			if (xMax <= xMin || yMax <= yMin)
			{
				return false;
			}
			position = Rect.MinMaxRect(xMin, yMin, xMax, yMax);
			return true;
		}
	}
}
