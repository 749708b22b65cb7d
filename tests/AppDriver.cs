using UnityEngine;

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// What the tests do as the player and the engine do: start the application, and pass events
	/// through a GUI frame of the application or of one component tree.
	/// </summary>
	internal static class AppDriver
	{
		/// <summary>
		/// The scene object with the application on a 1024x768 screen, then Awake and Start.
		/// </summary>
		internal static PrivotiaApplication StartApp(string name)
		{
			EngineHost.SetScreenSize(1024, 768);
			PrivotiaApplication app = new GameObject(name).AddComponent<PrivotiaApplication>();
			app.Awake();
			app.Start();
			return app;
		}

		/// <summary>
		/// One GUI pass of the application with the event.
		/// </summary>
		internal static void Send(PrivotiaApplication app, Event e)
		{
			EngineHost.BeginGUI(e);
			app.OnGUI();
			EngineHost.EndGUI();
		}

		/// <summary>
		/// One GUI pass of the component tree with the event.
		/// </summary>
		internal static void Pass(GUIComponent root, Event e)
		{
			EngineHost.BeginGUI(e);
			root.DoGUI();
			EngineHost.EndGUI();
		}

		/// <summary>
		/// A mouse press and release at the point, each in its own pass of the component tree.
		/// </summary>
		internal static void Click(GUIComponent root, Vector2 point)
		{
			Pass(root, Event.Create(EventType.MouseDown, point));
			Pass(root, Event.Create(EventType.MouseUp, point));
		}
	}
}
