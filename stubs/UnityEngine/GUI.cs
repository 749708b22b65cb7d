// Stand-in for UnityEngine.GUI (immediate-mode GUI): renders nothing; every draw of a Repaint pass is recorded
// in GUI.Draws with its screen rect, text or texture name and alpha (GUI.color.a).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		private static readonly List<GUIDraw> mDraws = new List<GUIDraw>();
		// Each open group: its offset and its clip rect, in GUI space before GUI.matrix.
		private static readonly Stack<KeyValuePair<Vector2, Rect>> mGroups = new Stack<KeyValuePair<Vector2, Rect>>();

		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static Color color { get; set; } = Color.white;

		// The draws of the current (or last) Repaint pass, in draw order.
		public static IList<GUIDraw> Draws
		{
			get { return mDraws.AsReadOnly(); }
		}

		internal static Vector2 GroupOffset
		{
			get { return mGroups.Count == 0 ? Vector2.zero : mGroups.Peek().Key; }
		}

		// Called by the host before each OnGUI pass.
		internal static void BeginPass(Event e)
		{
			Event.current = e;
			matrix = Matrix4x4.identity;
			color = Color.white;
			mGroups.Clear();
			if (e.type == EventType.Repaint)
			{
				mDraws.Clear();
			}
		}

		internal static void EndPass()
		{
			mGroups.Clear();
		}

		private static Rect Intersect(Rect a, Rect b)
		{
			float xMin = System.Math.Max(a.xMin, b.xMin), yMin = System.Math.Max(a.yMin, b.yMin);
			return Rect.MinMaxRect(xMin, yMin, System.Math.Max(xMin, System.Math.Min(a.xMax, b.xMax)), System.Math.Max(yMin, System.Math.Min(a.yMax, b.yMax)));
		}

		private static void Record(string kind, Rect position, string text, Texture image)
		{
			if (Event.current == null || Event.current.type != EventType.Repaint)
			{
				return;
			}
			Vector2 offset = GroupOffset;
			Rect r = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
			if (mGroups.Count > 0)
			{
				r = Intersect(r, mGroups.Peek().Value);
				if (r.width <= 0f || r.height <= 0f)
				{
					return;
				}
			}
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.xMin, r.yMin, 0f));
			Vector3 b = matrix.MultiplyPoint(new Vector3(r.xMax, r.yMax, 0f));
			Vector3 c = matrix.MultiplyPoint(new Vector3(r.xMax, r.yMin, 0f));
			Vector3 d = matrix.MultiplyPoint(new Vector3(r.xMin, r.yMax, 0f));
			GUIDraw draw = new GUIDraw();
			draw.Kind = kind;
			draw.Rect = Rect.MinMaxRect(System.Math.Min(System.Math.Min(a.x, b.x), System.Math.Min(c.x, d.x)),
				System.Math.Min(System.Math.Min(a.y, b.y), System.Math.Min(c.y, d.y)),
				System.Math.Max(System.Math.Max(a.x, b.x), System.Math.Max(c.x, d.x)),
				System.Math.Max(System.Math.Max(a.y, b.y), System.Math.Max(c.y, d.y)));
			draw.Text = text;
			draw.TextureName = image == null ? null : image.name;
			draw.Alpha = color.a;
			mDraws.Add(draw);
		}

		// Later positions are relative to the group, and draws are clipped to it.
		public static void BeginGroup(Rect position)
		{
			Vector2 parent = GroupOffset;
			Rect clip = new Rect(position.x + parent.x, position.y + parent.y, position.width, position.height);
			Vector2 offset = new Vector2(clip.x, clip.y);
			if (mGroups.Count > 0)
			{
				clip = Intersect(clip, mGroups.Peek().Value);
			}
			mGroups.Push(new KeyValuePair<Vector2, Rect>(offset, clip));
		}

		public static void EndGroup()
		{
			if (mGroups.Count > 0)
			{
				mGroups.Pop();
			}
		}

		public static void Label(Rect position, string text)
		{
			Record("label", position, text, null);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("label", position, text, null);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("texture", position, null, image);
		}

		// texCoords picks the part of the texture (a sprite of a sheet); the draw keeps the texture's name.
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			Record("texture", position, null, image);
		}
	}
}
