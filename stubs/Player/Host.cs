// Stand-in for Unity's player loop: the scene, the frames and the commands that make input.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace Player
{
	public class Host
	{
		private const float FrameSeconds = 1f / 30f;
		// As Unity's maximum delta time: a slow frame does not make time jump further.
		private const float MaxDeltaTime = 1f / 3f;

		private readonly PlayerOptions mOptions;
		private readonly CommandSource mCommands;
		// Input events, one list per frame, in order.
		private readonly Queue<List<UnityEngine.Event>> mInput = new Queue<List<UnityEngine.Event>>();
		private MonoBehaviour mApp;
		private bool mQuit;
		private double mWaitUntil;
		private Stopwatch mClock;
		private List<GUIDraw> mLastScreen = new List<GUIDraw>();

		public Host(PlayerOptions options, CommandSource commands)
		{
			mOptions = options;
			mCommands = commands;
		}

		public int Run()
		{
			EngineHost.SetScreenSize(mOptions.Width, mOptions.Height);
			UnityEngine.Resources.Folder = FindResources();
			if (mOptions.DataFolder != null)
			{
				UnityEngine.Application.persistentDataPath = Path.GetFullPath(mOptions.DataFolder);
			}
			UnityEngine.Application.QuitHandler = () => mQuit = true;

			Type appType = typeof(AssemblyCSharp.PrivotiaApplicationBase).Assembly.GetType("AssemblyCSharp.PrivotiaApplication");
			if (appType == null)
			{
				Console.Error.WriteLine("the program has no AssemblyCSharp.PrivotiaApplication component");
				return 1;
			}
			GameObject scene = new GameObject("PrivotiaApplication");
			mApp = (MonoBehaviour)scene.AddComponent(appType);

			mClock = Stopwatch.StartNew();
			// Only Awake and then Start are sent at startup; Unity also sends OnEnable between
			// them, and this loop never sends it.
			Send("Awake");
			Send("Start");

			double last = mClock.Elapsed.TotalSeconds;
			while (!mQuit)
			{
				ReadCommands();
				if (mQuit)
				{
					break;
				}
				double now = mClock.Elapsed.TotalSeconds;
				float delta = (float)Math.Min(now - last, MaxDeltaTime);
				last = now;
				RunFrame(delta);
				double sleep = FrameSeconds - (mClock.Elapsed.TotalSeconds - now);
				if (sleep > 0)
				{
					Thread.Sleep(TimeSpan.FromSeconds(sleep));
				}
			}
			Send("OnApplicationPause", true);
			// After OnApplicationQuit nothing more is sent; Unity goes on to send OnDisable and
			// OnDestroy to the component, which this stub never calls.
			Send("OnApplicationQuit");
			Console.Out.Flush();
			return 0;
		}

		// The program's Resources folder: --resources, else src/Resources of the repository the player
		// runs from, else the copy beside the player.
		private string FindResources()
		{
			if (mOptions.ResourcesFolder != null)
			{
				return Path.GetFullPath(mOptions.ResourcesFolder);
			}
			DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (dir != null)
			{
				string candidate = Path.Combine(dir.FullName, "src", "Resources");
				if (Directory.Exists(candidate) && File.Exists(Path.Combine(dir.FullName, "src", "Assembly-CSharp.csproj")))
				{
					return candidate;
				}
				dir = dir.Parent;
			}
			return Path.Combine(AppContext.BaseDirectory, "Resources");
		}

		private void RunFrame(float delta)
		{
			EngineHost.AdvanceTime(delta);
			// Update is the only per-frame message sent; Unity also sends FixedUpdate and
			// LateUpdate, which this loop never calls, so code in them does not run here.
			Send("Update");
			EngineHost.StepCoroutines();

			// One Layout event opens the frame, then the queued input, then Repaint; Unity instead
			// sends a Layout event ahead of each other event, so a click frame there runs Layout,
			// MouseDown, Layout, Repaint.
			List<UnityEngine.Event> events = new List<UnityEngine.Event>();
			events.Add(UnityEngine.Event.Create(EventType.Layout, Vector2.zero));
			if (mInput.Count > 0)
			{
				events.AddRange(mInput.Dequeue());
			}
			events.Add(UnityEngine.Event.Create(EventType.Repaint, Vector2.zero));
			foreach (UnityEngine.Event e in events)
			{
				EngineHost.BeginGUI(e);
				try
				{
					Send("OnGUI");
				}
				finally
				{
					EngineHost.EndGUI();
				}
			}
			mLastScreen = new List<GUIDraw>(GUI.Draws);
		}

		// Calls a message method of the component if it has one (any visibility), as Unity does, and
		// logs an exception it throws instead of stopping.
		private void Send(string message, params object[] args)
		{
			MethodInfo method = null;
			for (Type t = mApp.GetType(); t != null && method == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == message && m.GetParameters().Length == args.Length)
					{
						method = m;
						break;
					}
				}
			}
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(mApp, args);
			}
			catch (TargetInvocationException e)
			{
				UnityEngine.Debug.LogException(e.InnerException);
			}
		}

		// Runs commands until one has to wait: a wait, or input not yet delivered to the program.
		private void ReadCommands()
		{
			while (!mQuit)
			{
				if (mClock.Elapsed.TotalSeconds < mWaitUntil || mInput.Count > 0)
				{
					return;
				}
				bool ended;
				string line = mCommands.Next(out ended);
				if (line == null)
				{
					if (ended)
					{
						mQuit = true;
					}
					return;
				}
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
				{
					continue;
				}
				if (mCommands.Echo)
				{
					Console.Out.WriteLine("> " + line);
				}
				try
				{
					Execute(line);
				}
				catch (FormatException e)
				{
					Console.Out.WriteLine("error: " + e.Message);
				}
				Console.Out.Flush();
			}
		}

		private void Execute(string line)
		{
			int space = line.IndexOf(' ');
			string name = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
			switch (name)
			{
				case "wait":
					mWaitUntil = mClock.Elapsed.TotalSeconds + ParseFloat(rest);
					break;
				case "click":
					Click(rest);
					break;
				case "scroll":
					Scroll(rest);
					break;
				case "type":
					TypeText(Unquote(rest));
					break;
				case "key":
					PressKey(rest);
					break;
				case "screen":
					PrintScreen();
					break;
				case "quit":
					mQuit = true;
					break;
				default:
					throw new FormatException("unknown command: " + name);
			}
		}

		// A press and a release at the point, on two frames.
		private void Click(string args)
		{
			Vector2 point;
			if (args.StartsWith("\"", StringComparison.Ordinal))
			{
				string text = Unquote(args);
				GUIDraw target = FindTopmost(text);
				if (target == null)
				{
					Console.Out.WriteLine("error: nothing on the screen shows \"" + text + "\"");
					return;
				}
				point = target.Rect.center;
			}
			else
			{
				string[] parts = args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length != 2)
				{
					throw new FormatException("click needs X Y or \"text\"");
				}
				point = new Vector2(ParseFloat(parts[0]), ParseFloat(parts[1]));
			}
			UnityEngine.Event down = UnityEngine.Event.Create(EventType.MouseDown, point);
			UnityEngine.Event up = UnityEngine.Event.Create(EventType.MouseUp, point);
			mInput.Enqueue(new List<UnityEngine.Event> { down });
			mInput.Enqueue(new List<UnityEngine.Event> { up });
		}

		// "scroll X Y ROWS": the mouse wheel over the point (positive scrolls down).
		private void Scroll(string args)
		{
			string[] parts = args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length != 3)
			{
				throw new FormatException("scroll needs X Y ROWS");
			}
			UnityEngine.Event wheel = UnityEngine.Event.Create(EventType.ScrollWheel, new Vector2(ParseFloat(parts[0]), ParseFloat(parts[1])));
			wheel.delta = new Vector2(0f, ParseFloat(parts[2]));
			mInput.Enqueue(new List<UnityEngine.Event> { wheel });
		}

		// The last drawn element of the last frame whose text or texture name contains the text: exact case
		// first, then ignoring case.
		private GUIDraw FindTopmost(string text)
		{
			foreach (StringComparison comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
			{
				for (int i = mLastScreen.Count - 1; i >= 0; i--)
				{
					GUIDraw d = mLastScreen[i];
					if ((d.Text != null && d.Text.IndexOf(text, comparison) >= 0)
						|| (d.TextureName != null && d.TextureName.IndexOf(text, comparison) >= 0))
					{
						return d;
					}
				}
			}
			return null;
		}

		// One key press per character, all on one frame.
		private void TypeText(string text)
		{
			List<UnityEngine.Event> events = new List<UnityEngine.Event>();
			foreach (char c in text)
			{
				UnityEngine.Event e = UnityEngine.Event.Create(EventType.KeyDown, Vector2.zero);
				e.character = c;
				e.keyCode = KeyOfCharacter(c);
				events.Add(e);
			}
			if (events.Count > 0)
			{
				mInput.Enqueue(events);
			}
		}

		private static KeyCode KeyOfCharacter(char c)
		{
			if (c >= 'a' && c <= 'z')
			{
				return (KeyCode)c;
			}
			if (c >= 'A' && c <= 'Z')
			{
				return (KeyCode)char.ToLowerInvariant(c);
			}
			if (c >= '0' && c <= '9')
			{
				return KeyCode.Alpha0 + (c - '0');
			}
			if (c == ' ')
			{
				return KeyCode.Space;
			}
			return KeyCode.None;
		}

		private void PressKey(string name)
		{
			if (string.Equals(name, "Enter", StringComparison.OrdinalIgnoreCase))
			{
				name = "Return";
			}
			KeyCode code;
			if (!Enum.TryParse(name, true, out code) || int.TryParse(name, out _))
			{
				throw new FormatException("unknown key: " + name);
			}
			UnityEngine.Event e = UnityEngine.Event.Create(EventType.KeyDown, Vector2.zero);
			e.keyCode = code;
			if (code == KeyCode.Tab)
			{
				e.character = '\t';
			}
			else if (code == KeyCode.Return || code == KeyCode.KeypadEnter)
			{
				e.character = '\n';
			}
			mInput.Enqueue(new List<UnityEngine.Event> { e });
		}

		private void PrintScreen()
		{
			Console.Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "screen {0}x{1}, {2} draws", Screen.width, Screen.height, mLastScreen.Count));
			foreach (GUIDraw d in mLastScreen)
			{
				Console.Out.WriteLine("  " + d);
			}
			Console.Out.WriteLine("end screen");
		}

		private static float ParseFloat(string s)
		{
			float value;
			if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				throw new FormatException("not a number: " + s);
			}
			return value;
		}

		// "text" with \" and \\ escapes; an unquoted argument is taken as it is.
		private static string Unquote(string s)
		{
			s = s.Trim();
			if (s.Length < 2 || s[0] != '"' || s[s.Length - 1] != '"')
			{
				return s;
			}
			s = s.Substring(1, s.Length - 2);
			return s.Replace("\\\"", "\"").Replace("\\\\", "\\");
		}
	}
}
