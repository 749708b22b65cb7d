// Stand-in for UnityEngine.Event: the GUI event being processed (input queued by the player, or Layout/Repaint).
namespace UnityEngine
{
	public enum EventModifiers
	{
		None = 0,
		Shift = 1,
		Control = 2,
		Alt = 4,
		Command = 8
	}

	public class Event
	{
		private Vector2 mScreenMousePosition;

		public static Event current { get; set; }

		public EventType type { get; set; }
		public EventType rawType { get; private set; }
		public int button { get; set; }
		public int clickCount { get; set; }
		public Vector2 delta { get; set; }
		public KeyCode keyCode { get; set; }
		public char character { get; set; }
		public EventModifiers modifiers { get; set; }

		public Event()
		{
			type = EventType.Layout;
			rawType = EventType.Layout;
		}

		public Event(Event other)
		{
			type = other.type;
			rawType = other.rawType;
			button = other.button;
			clickCount = other.clickCount;
			delta = other.delta;
			keyCode = other.keyCode;
			character = other.character;
			modifiers = other.modifiers;
			mScreenMousePosition = other.mScreenMousePosition;
		}

		// Made by the host: an event of the type at a screen position.
		public static Event Create(EventType type, Vector2 screenMousePosition)
		{
			Event e = new Event();
			e.type = type;
			e.rawType = type;
			e.mScreenMousePosition = screenMousePosition;
			if (type == EventType.MouseDown || type == EventType.MouseUp)
			{
				e.clickCount = 1;
			}
			return e;
		}

		public static Event KeyboardEvent(string key)
		{
			Event e = new Event();
			e.type = EventType.KeyDown;
			e.rawType = EventType.KeyDown;
			KeyCode code;
			if (System.Enum.TryParse(key, true, out code))
			{
				e.keyCode = code;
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
			get
			{
				return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove
					|| type == EventType.MouseDrag || type == EventType.ContextClick;
			}
		}

		public bool isKey
		{
			get { return type == EventType.KeyDown || type == EventType.KeyUp; }
		}

		public bool isScrollWheel
		{
			get { return type == EventType.ScrollWheel; }
		}

		public bool shift { get { return (modifiers & EventModifiers.Shift) != 0; } }
		public bool control { get { return (modifiers & EventModifiers.Control) != 0; } }
		public bool alt { get { return (modifiers & EventModifiers.Alt) != 0; } }

		// Marks the event as handled: later controls see it as Used.
		public void Use()
		{
			type = EventType.Used;
		}

		public override string ToString()
		{
			return "Event:" + type + " " + mScreenMousePosition + " " + keyCode;
		}
	}
}
