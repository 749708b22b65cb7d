// Stand-in for Unity's player (the host): creates the scene object with the program's application component,
// runs the frames in real time (Update, coroutines, OnGUI per event) and takes commands from a script or
// standard input: wait S, click X Y, click "text", type "text", key NAME, scroll X Y ROWS, screen, quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			PlayerOptions options;
			string error;
			if (!PlayerOptions.TryParse(args, out options, out error))
			{
				Console.Error.WriteLine(error);
				Console.Error.WriteLine("usage: Player [--width W] [--height H] [--script FILE] [--resources DIR] [--data DIR] [--verbose]");
				return 2;
			}
			if (!options.Verbose)
			{
				Console.SetOut(new QuietWriter(Console.Out));
			}
			TextReader commands;
			if (options.ScriptFile != null)
			{
				if (!File.Exists(options.ScriptFile))
				{
					Console.Error.WriteLine("script not found: " + options.ScriptFile);
					return 2;
				}
				commands = new StreamReader(options.ScriptFile);
			}
			else
			{
				commands = Console.In;
			}
			Host host = new Host(options, new CommandSource(commands, options.ScriptFile != null));
			return host.Run();
		}
	}

	public class PlayerOptions
	{
		public int Width = 1024;
		public int Height = 768;
		public string ScriptFile;
		public string ResourcesFolder;
		public string DataFolder;
		public bool Verbose;

		public static bool TryParse(string[] args, out PlayerOptions options, out string error)
		{
			options = new PlayerOptions();
			error = null;
			for (int i = 0; i < args.Length; i++)
			{
				string name = args[i];
				if (name == "--verbose")
				{
					options.Verbose = true;
					continue;
				}
				if (i + 1 >= args.Length)
				{
					error = "missing value for " + name;
					return false;
				}
				string value = args[++i];
				switch (name)
				{
					case "--width":
						if (!int.TryParse(value, out options.Width) || options.Width <= 0)
						{
							error = "bad width: " + value;
							return false;
						}
						break;
					case "--height":
						if (!int.TryParse(value, out options.Height) || options.Height <= 0)
						{
							error = "bad height: " + value;
							return false;
						}
						break;
					case "--script":
						options.ScriptFile = value;
						break;
					case "--resources":
						options.ResourcesFolder = value;
						break;
					case "--data":
						options.DataFolder = value;
						break;
					default:
						error = "unknown option: " + name;
						return false;
				}
			}
			return true;
		}
	}

	// Leaves out the program's debug log lines (each written whole by one WriteLine) unless --verbose.
	public class QuietWriter : TextWriter
	{
		private readonly TextWriter mInner;

		public QuietWriter(TextWriter inner)
		{
			mInner = inner;
		}

		public override System.Text.Encoding Encoding { get { return mInner.Encoding; } }

		public override void Write(char value)
		{
			mInner.Write(value);
		}

		public override void WriteLine(string value)
		{
			if (value == null || !value.StartsWith("log debug:", StringComparison.Ordinal))
			{
				mInner.WriteLine(value);
			}
		}

		public override void Flush()
		{
			mInner.Flush();
		}
	}

	// Reads command lines on a background thread, so frames keep running while standard input waits.
	public class CommandSource
	{
		private readonly Queue<string> mLines = new Queue<string>();
		private readonly object mLock = new object();
		private bool mEnded;

		public bool Echo { get; private set; }

		public CommandSource(TextReader reader, bool echo)
		{
			Echo = echo;
			Thread thread = new Thread(() =>
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					lock (mLock)
					{
						mLines.Enqueue(line);
					}
				}
				lock (mLock)
				{
					mEnded = true;
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		// The next line, or null when none is there yet; ended is true once all lines are taken.
		public string Next(out bool ended)
		{
			lock (mLock)
			{
				ended = mEnded && mLines.Count == 0;
				return mLines.Count > 0 ? mLines.Dequeue() : null;
			}
		}
	}
}
