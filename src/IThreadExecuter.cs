using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Runs work off the main thread. Results come back to the main thread through
	/// ThreadedConnection.Post.
	/// </summary>
	public interface IThreadExecuter
	{
		void Execute(Action work);
	}
}
