/*
 * Declares the events a platform connection reports and one protected raise helper for each, which
 * derived connections call to notify subscribers. Each helper checks for handlers first, so
 * raising an event nobody listens to does nothing.
 */
using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// The connection's events and the helpers that raise them. Derived classes raise events only
	/// on the main thread.
	/// </summary>
	public abstract class AbstractConnectionBase
	{
		public AbstractConnectionBase()
		{
		}

		public event EventHandler<EventArgs> OnInitialized;

		public event EventHandler<EventArgs> ConnectionFailed;

		public event EventHandler<EventArgs> OnPlatformReady;

		public event EventHandler<PlatformLoggedInEventArgs> OnLoggedIn;

		public event EventHandler<EventArgs> OnLoggedOut;

		public event EventHandler<PlatformErrorEventArgs> OnError;

		public event EventHandler<EventArgs> OnLanguageChanging;

		public event EventHandler<EventArgs> OnLanguageChanged;

		public event EventHandler<EventArgs> OnPositionDataRefresh;

		/// <summary>
		/// Called once a frame by the model.
		/// </summary>
		public virtual void Update()
		{
		}

		protected void RaiseInitialized()
		{
			// Invoking an event with no handlers attached would throw a NullReferenceException, so
			// the call is skipped instead.
			if (OnInitialized != null)
				OnInitialized(this, EventArgs.Empty);
		}

		protected void RaiseConnectionFailed()
		{
			if (ConnectionFailed != null)
				ConnectionFailed(this, EventArgs.Empty);
		}

		protected void RaisePlatformReady()
		{
			if (OnPlatformReady != null)
				OnPlatformReady(this, EventArgs.Empty);
		}

		/// <summary>
		/// The caller builds the login arguments; they reach the handlers unchanged.
		/// </summary>
		protected void RaiseLoggedIn(PlatformLoggedInEventArgs args)
		{
			if (OnLoggedIn != null)
				OnLoggedIn(this, args);
		}

		/// <summary>
		/// Unlike the parameterless helpers, this forwards whatever arguments the caller supplies.
		/// </summary>
		protected void RaiseLoggedOut(EventArgs args)
		{
			if (OnLoggedOut != null)
				OnLoggedOut(this, args);
		}

		/// <summary>
		/// The error arguments are built from the module and message only when a handler is
		/// attached.
		/// </summary>
		protected void RaiseError(string module, string message)
		{
			if (OnError != null)
				OnError(this, new PlatformErrorEventArgs(module, message));
		}

		protected void RaiseLanguageChanging()
		{
			if (OnLanguageChanging != null)
				OnLanguageChanging(this, EventArgs.Empty);
		}

		protected void RaiseLanguageChanged()
		{
			if (OnLanguageChanged != null)
				OnLanguageChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Forwards the caller's arguments, like RaiseLoggedOut.
		/// </summary>
		protected void RaisePositionDataRefresh(EventArgs args)
		{
			if (OnPositionDataRefresh != null)
				OnPositionDataRefresh(this, args);
		}
	}
}
