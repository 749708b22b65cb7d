namespace AssemblyCSharp
{
	/// <summary>
	/// Base of the animations a component runs through GUIComponent.StartAnimation. The driver calls
	/// Start(component, now) once, then Update(component, now) every frame until it returns true;
	/// now is the clock in seconds (Time.realtimeSinceStartup). Each frame the subclass's Apply gets
	/// the interpolated amount, 0 at the start and 1 at the end state; when the interpolator has
	/// ended, Apply gets exactly 1 and OnAnimationEnd runs once. An animation without an
	/// interpolator ends on its first Update.
	/// </summary>
	public abstract class GUIComponentAnimation
	{
		private IGameInterpolator mInterpolator;
		private float mStartTime;
		private bool mStarted;
		private bool mEnded;

		protected GUIComponentAnimation()
		{
			mInterpolator = new ZeroInterpolator();
		}

		protected GUIComponentAnimation(IGameInterpolator interpolator)
		{
			// A missing interpolator behaves like "no animation": the end state at once.
			mInterpolator = interpolator ?? new ZeroInterpolator();
		}

		public IGameInterpolator Interpolator
		{
			get { return mInterpolator; }
		}

		/// <summary>
		/// True once the end state has been applied and OnAnimationEnd has run.
		/// </summary>
		public bool HasEnded
		{
			get { return mEnded; }
		}

		/// <summary>
		/// Records the start time and runs OnAnimationStart; the first frame is applied by Update.
		/// </summary>
		public void Start(GUIComponent component, float now)
		{
			mStartTime = now;
			mStarted = true;
			mEnded = false;
			OnAnimationStart(component);
		}

		/// <summary>
		/// Applies the frame for the given clock and returns true when the animation has ended
		/// (the end state applied and OnAnimationEnd run). Calls after the end do nothing.
		/// </summary>
		public bool Update(GUIComponent component, float now)
		{
			if (mEnded)
			{
				return true;
			}
			if (!mStarted)
			{
				Start(component, now);
			}
			double time = now - mStartTime;
			if (time < 0)
			{
				time = 0;
			}
			if (mInterpolator.HasEnded(time))
			{
				// Interpolators are not clamped (the linear one goes past 1), so the end state is
				// applied with exactly 1.
				Apply(component, 1f);
				mEnded = true;
				OnAnimationEnd(component);
				return true;
			}
			Apply(component, (float)mInterpolator.Interpolate(time));
			return false;
		}

		protected virtual void OnAnimationStart(GUIComponent component)
		{
		}

		protected virtual void OnAnimationEnd(GUIComponent component)
		{
		}

		protected abstract void Apply(GUIComponent component, float amount);

		/// <summary>
		/// A new animation of the same kind and parameters running on the given interpolator (the
		/// animation factory keeps prototypes and clones them).
		/// </summary>
		public abstract GUIComponentAnimation Clone(IGameInterpolator interpolator);
	}
}
