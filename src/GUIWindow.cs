using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Base of the popup windows: a panel drawn over the screen with an optional background image
	/// behind its children. A click outside a window that has ExitOnOutsideClick closes it (the
	/// popup controller does that).
	/// </summary>
	public class GUIWindow : GUILayoutPanel
	{
		private static int sNextWindowId = 1;

		private int mWindowId;
		private bool mBackgroundLoaded;
		private IGameDrawable mBackground;

		public GUIWindow(PrivotiaApplicationBase app, string name, string layoutName) : base(app, name, layoutName)
		{
			mWindowId = sNextWindowId++;
		}

		public bool ExitOnOutsideClick { get; set; }

		/// <summary>
		/// The image drawn behind the window's children, asked for the first time the window is
		/// drawn; null draws none. Subclasses give their own (GUIUserPopup's label background).
		/// </summary>
		protected virtual IGameDrawable LoadBackground(bool mirror)
		{
			return null;
		}

		protected override void OnGUI()
		{
			if (!mBackgroundLoaded)
			{
				mBackgroundLoaded = true;
				mBackground = LoadBackground(false);
			}
			if (mBackground != null)
			{
				mBackground.Draw(Position);
			}
			DoWindow(mWindowId);
		}

		/// <summary>
		/// Draws the window's content (its children); id identifies the window.
		/// </summary>
		protected virtual void DoWindow(int id)
		{
			base.OnGUI();
		}
	}
}
