using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A spinning loader image (one turn a second). It is also used as a popup (the main screen's
	/// loading overlay). QuickClip is a cheap clip region: when set, the loader is not drawn unless
	/// it overlaps that rect (a loader row scrolled out of its list).
	/// </summary>
	public class GUILoadingAnimation : GUIImage
	{
		private IGameInterpolator mSpin;
		private float mStartTime;

		public GUILoadingAnimation(PrivotiaApplicationBase app, string name, string drawableName) : base(app, name, drawableName)
		{
			mSpin = new GUILoopStepInterpolator(new GUILinearInterpolator(1f), 1f);
			mStartTime = Time.realtimeSinceStartup;
		}

		public Rect? QuickClip { get; set; }

		protected override void Update()
		{
			base.Update();
			float turn = (float)mSpin.Interpolate(Time.realtimeSinceStartup - mStartTime);
			Vector2 center = ScreenPosition.center;
			// Rotates about the loader's centre: move the centre to the origin, turn, move back.
			Transform = Matrix4x4.TRS(center, Quaternion.Euler(0f, 0f, turn * 360f), new Vector3(1f, 1f, 1f))
				* Matrix4x4.TRS(-center, Quaternion.identity, new Vector3(1f, 1f, 1f));
		}

		protected override void OnGUI()
		{
			if (QuickClip.HasValue && !QuickClip.Value.Overlaps(ScreenPosition))
			{
				return;
			}
			base.OnGUI();
		}
	}
}
