// Stand-in for UnityEngine.GUI (immediate-mode GUI): renders nothing; every draw of a Repaint pass is recorded
// in GUI.Draws with its screen rect, text or texture name and alpha. Buttons and text fields take their input
// from Event.current as Unity's do.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		private struct Group
		{
			public Vector2 Offset;
			public Rect Clip;
		}

		private static readonly List<GUIDraw> mDraws = new List<GUIDraw>();
		private static readonly Stack<Group> mGroups = new Stack<Group>();
		private static readonly Dictionary<int, string> mControlNames = new Dictionary<int, string>();
		private static string mNextControlName;
		private static string mFocusRequest;

		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static int depth { get; set; }
		public static bool enabled { get; set; } = true;
		public static bool changed { get; set; }

		// The draws of the current (or last) Repaint pass, in draw order.
		public static IList<GUIDraw> Draws
		{
			get { return mDraws.AsReadOnly(); }
		}

		internal static Vector2 GroupOffset
		{
			get { return mGroups.Count == 0 ? Vector2.zero : mGroups.Peek().Offset; }
		}

		// Called by the host before each OnGUI pass.
		internal static void BeginPass(Event e)
		{
			Event.current = e;
			matrix = Matrix4x4.identity;
			color = Color.white;
			backgroundColor = Color.white;
			contentColor = Color.white;
			depth = 0;
			enabled = true;
			changed = false;
			mGroups.Clear();
			mControlNames.Clear();
			mNextControlName = null;
			GUIUtility.ResetControlIds();
			if (e.type == EventType.Repaint)
			{
				mDraws.Clear();
			}
		}

		internal static void EndPass()
		{
			mGroups.Clear();
		}

		private static bool IsRepaint
		{
			get { return Event.current != null && Event.current.type == EventType.Repaint; }
		}

		private static void Record(string kind, Rect position, string text, Texture image, Color textColor)
		{
			if (!IsRepaint)
			{
				return;
			}
			Rect local = new Rect(position.x + GroupOffset.x, position.y + GroupOffset.y, position.width, position.height);
			if (mGroups.Count > 0)
			{
				Rect clip = mGroups.Peek().Clip;
				float xMin = System.Math.Max(local.xMin, clip.xMin);
				float yMin = System.Math.Max(local.yMin, clip.yMin);
				float xMax = System.Math.Min(local.xMax, clip.xMax);
				float yMax = System.Math.Min(local.yMax, clip.yMax);
				if (xMax <= xMin || yMax <= yMin)
				{
					return;
				}
				local = Rect.MinMaxRect(xMin, yMin, xMax, yMax);
			}
			GUIDraw draw = new GUIDraw();
			draw.Kind = kind;
			draw.Rect = ToScreen(local);
			draw.Text = text;
			draw.TextureName = image == null ? null : image.name;
			draw.Alpha = color.a;
			draw.Depth = depth;
			draw.TextColor = textColor;
			mDraws.Add(draw);
		}

		private static Rect ToScreen(Rect r)
		{
			Matrix4x4 m = matrix;
			Vector3 a = m.MultiplyPoint(new Vector3(r.xMin, r.yMin, 0f));
			Vector3 b = m.MultiplyPoint(new Vector3(r.xMax, r.yMin, 0f));
			Vector3 c = m.MultiplyPoint(new Vector3(r.xMin, r.yMax, 0f));
			Vector3 d = m.MultiplyPoint(new Vector3(r.xMax, r.yMax, 0f));
			float xMin = System.Math.Min(System.Math.Min(a.x, b.x), System.Math.Min(c.x, d.x));
			float xMax = System.Math.Max(System.Math.Max(a.x, b.x), System.Math.Max(c.x, d.x));
			float yMin = System.Math.Min(System.Math.Min(a.y, b.y), System.Math.Min(c.y, d.y));
			float yMax = System.Math.Max(System.Math.Max(a.y, b.y), System.Math.Max(c.y, d.y));
			return Rect.MinMaxRect(xMin, yMin, xMax, yMax);
		}

		// Groups: later positions are relative to the group, and draws are clipped to it.
		public static void BeginGroup(Rect position)
		{
			Vector2 parent = GroupOffset;
			Rect clip = new Rect(position.x + parent.x, position.y + parent.y, position.width, position.height);
			if (mGroups.Count > 0)
			{
				Rect outer = mGroups.Peek().Clip;
				clip = Rect.MinMaxRect(System.Math.Max(clip.xMin, outer.xMin), System.Math.Max(clip.yMin, outer.yMin),
					System.Math.Max(System.Math.Max(clip.xMin, outer.xMin), System.Math.Min(clip.xMax, outer.xMax)),
					System.Math.Max(System.Math.Max(clip.yMin, outer.yMin), System.Math.Min(clip.yMax, outer.yMax)));
			}
			Group g = new Group();
			g.Offset = new Vector2(position.x + parent.x, position.y + parent.y);
			g.Clip = clip;
			mGroups.Push(g);
		}

		public static void BeginGroup(Rect position, GUIStyle style)
		{
			BeginGroup(position);
		}

		public static void EndGroup()
		{
			if (mGroups.Count > 0)
			{
				mGroups.Pop();
			}
		}

		public static void BeginClip(Rect position)
		{
			BeginGroup(position);
		}

		public static void EndClip()
		{
			EndGroup();
		}

		public static void Label(Rect position, string text)
		{
			Label(position, new GUIContent(text), null);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, new GUIContent(text), style);
		}

		public static void Label(Rect position, Texture image)
		{
			Label(position, new GUIContent(image), null);
		}

		public static void Label(Rect position, GUIContent content)
		{
			Label(position, content, null);
		}

		public static void Label(Rect position, GUIContent content, GUIStyle style)
		{
			Color textColor = style == null ? Color.black : style.normal.textColor;
			Record("label", position, content.text, content.image, textColor * contentColor);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			DrawTexture(position, image, ScaleMode.StretchToFill, true, 0f);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			DrawTexture(position, image, scaleMode, true, 0f);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
		{
			DrawTexture(position, image, scaleMode, alphaBlend, 0f);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Record("texture", position, null, image, color);
		}

		// texCoords picks the part of the texture (a sprite of a sheet); the draw keeps the texture's name.
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			Record("texture", position, null, image, color);
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend)
		{
			Record("texture", position, null, image, color);
		}

		public static void Box(Rect position, string text)
		{
			Box(position, new GUIContent(text), null);
		}

		public static void Box(Rect position, Texture image)
		{
			Box(position, new GUIContent(image), null);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Box(position, new GUIContent(text), style);
		}

		public static void Box(Rect position, GUIContent content, GUIStyle style)
		{
			Color textColor = style == null ? Color.black : style.normal.textColor;
			Record("box", position, content.text, content.image, textColor * contentColor);
		}

		public static bool Button(Rect position, string text)
		{
			return Button(position, new GUIContent(text), null);
		}

		public static bool Button(Rect position, Texture image)
		{
			return Button(position, new GUIContent(image), null);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Button(position, new GUIContent(text), style);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return Button(position, new GUIContent(image), style);
		}

		// True on the mouse up that ends a press begun on the button, with the pointer still over it.
		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			int id = RegisterControl(FocusType.Passive);
			Event e = Event.current;
			if (e == null)
			{
				return false;
			}
			switch (e.type)
			{
				case EventType.MouseDown:
					if (enabled && position.Contains(e.mousePosition))
					{
						GUIUtility.hotControl = id;
						e.Use();
					}
					break;
				case EventType.MouseUp:
					if (GUIUtility.hotControl == id)
					{
						GUIUtility.hotControl = 0;
						e.Use();
						return position.Contains(e.mousePosition);
					}
					break;
				case EventType.Repaint:
					Color textColor = style == null ? Color.black : style.normal.textColor;
					Record("button", position, content.text, content.image, textColor * contentColor);
					break;
			}
			return false;
		}

		public static string TextField(Rect position, string text)
		{
			return DoTextField(position, text, -1, null, '\0');
		}

		public static string TextField(Rect position, string text, GUIStyle style)
		{
			return DoTextField(position, text, -1, style, '\0');
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			return DoTextField(position, text, maxLength, null, '\0');
		}

		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			return DoTextField(position, text, maxLength, style, '\0');
		}

		public static string PasswordField(Rect position, string password, char maskChar)
		{
			return DoTextField(position, password, -1, null, maskChar);
		}

		public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style)
		{
			return DoTextField(position, password, -1, style, maskChar);
		}

		public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style)
		{
			return DoTextField(position, password, maxLength, style, maskChar);
		}

		// A click inside gives the field keyboard focus (a click elsewhere takes it away); while focused, typed
		// characters are appended and Backspace removes the last one.
		private static string DoTextField(Rect position, string text, int maxLength, GUIStyle style, char maskChar)
		{
			text = text ?? "";
			int id = RegisterControl(FocusType.Keyboard);
			Event e = Event.current;
			if (e == null)
			{
				return text;
			}
			switch (e.type)
			{
				case EventType.MouseDown:
					if (enabled && position.Contains(e.mousePosition))
					{
						GUIUtility.keyboardControl = id;
						e.Use();
					}
					else if (GUIUtility.keyboardControl == id)
					{
						GUIUtility.keyboardControl = 0;
					}
					break;
				case EventType.KeyDown:
					if (GUIUtility.keyboardControl == id && enabled)
					{
						if (e.keyCode == KeyCode.Backspace)
						{
							if (text.Length > 0)
							{
								text = text.Substring(0, text.Length - 1);
								changed = true;
							}
							e.Use();
						}
						else if (e.character != '\0' && !char.IsControl(e.character))
						{
							if (maxLength < 0 || text.Length < maxLength)
							{
								text += e.character;
								changed = true;
							}
							e.Use();
						}
					}
					break;
				case EventType.Repaint:
					string shown = maskChar == '\0' ? text : new string(maskChar, text.Length);
					Color textColor = style == null ? Color.black : style.normal.textColor;
					Record("field", position, shown, null, textColor * contentColor);
					break;
			}
			return text;
		}

		// Names the next control, so FocusControl and GetNameOfFocusedControl can refer to it.
		public static void SetNextControlName(string name)
		{
			mNextControlName = name;
		}

		public static void FocusControl(string name)
		{
			mFocusRequest = name;
			foreach (KeyValuePair<int, string> pair in mControlNames)
			{
				if (pair.Value == name)
				{
					GUIUtility.keyboardControl = pair.Key;
					mFocusRequest = null;
					return;
				}
			}
			if (string.IsNullOrEmpty(name))
			{
				GUIUtility.keyboardControl = 0;
				mFocusRequest = null;
			}
		}

		public static string GetNameOfFocusedControl()
		{
			string name;
			return mControlNames.TryGetValue(GUIUtility.keyboardControl, out name) ? name : "";
		}

		private static int RegisterControl(FocusType focus)
		{
			int id = GUIUtility.GetControlID(focus);
			if (mNextControlName != null)
			{
				mControlNames[id] = mNextControlName;
				if (mFocusRequest == mNextControlName)
				{
					GUIUtility.keyboardControl = id;
					mFocusRequest = null;
				}
				mNextControlName = null;
			}
			return id;
		}
	}
}
