// Stand-in for UnityEngine.Event: the GUI event being processed (input queued by the player, or Layout/Repaint).
namespace UnityEngine
{
	public class Event
	{
		private Vector2 mScreenMousePosition;

		public static Event current { get; set; }

		public EventType type { get; set; }
		public Vector2 delta { get; set; }
		public KeyCode keyCode { get; set; }
		public char character { get; set; }
		public bool shift { get; set; }

		// Made by the host: an event of the type at a screen position.
		public static Event Create(EventType type, Vector2 screenMousePosition)
		{
			Event e = new Event();
			e.type = type;
			e.mScreenMousePosition = screenMousePosition;
			return e;
		}

		// A key press by key name ("Tab", "Return", "a", ...); a one-letter name also types that character.
		public static Event KeyboardEvent(string key)
		{
			Event e = Create(EventType.KeyDown, Vector2.zero);
			KeyCode code;
			if (System.Enum.TryParse(key, true, out code))
			{
				e.keyCode = code;
			}
			if (key.Length == 1)
			{
				e.character = key[0];
			}
			return e;
		}

		// In the current GUI space: after the inverse of GUI.matrix and the open groups' offsets.
		public Vector2 mousePosition
		{
			get { return GUIUtility.ScreenToGUIPoint(mScreenMousePosition); }
			set { mScreenMousePosition = GUIUtility.GUIToScreenPoint(value); }
		}

		public bool isMouse
		{
			get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag; }
		}

		public bool isScrollWheel
		{
			get { return type == EventType.ScrollWheel; }
		}

		// Marks the event as handled: later controls see it as Used.
		public void Use()
		{
			type = EventType.Used;
		}
	}
}
