using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// One slice of a round chart: the image drawn as the part BlendFactor (0..1) of a full turn,
	/// starting at StartAngle degrees, through the named material whose shader cuts the slice. An
	/// optional background image is drawn whole behind it.
	/// </summary>
	public class GUITimeBar : GUIComponent
	{
		private GUIImage mSlice;
		private GUIImage mBackground;
		private string mMaterialName;

		public GUITimeBar(PrivotiaApplicationBase app, string name, string drawableName, string backgroundDrawableName, string materialName) : base(app, name)
		{
			mSlice = new GUIImage(app, string.Empty, drawableName);
			if (backgroundDrawableName != null)
			{
				mBackground = new GUIImage(app, string.Empty, backgroundDrawableName);
			}
			mMaterialName = materialName;
		}

		public float BlendFactor { get; set; }

		public float StartAngle { get; set; }

		public override void OnLayout(Rect newPosition)
		{
			base.OnLayout(newPosition);
			mSlice.Position = Position;
			if (mBackground != null)
			{
				mBackground.Position = Position;
			}
		}

		protected override void Update()
		{
			base.Update();
			// The slice is turned to its start angle about the chart's centre.
			Vector2 center = mSlice.ScreenPosition.center;
			mSlice.Transform = Matrix4x4.TRS(center, Quaternion.Euler(0f, 0f, StartAngle), new Vector3(1f, 1f, 1f))
				* Matrix4x4.TRS(-center, Quaternion.identity, new Vector3(1f, 1f, 1f));
			mSlice.DoUpdate();
			if (mBackground != null)
			{
				mBackground.DoUpdate();
			}
		}

		protected override void OnGUI()
		{
			base.OnGUI();
			if (mBackground != null)
			{
				mBackground.DoGUI();
			}
			// An empty slice draws nothing.
			if (BlendFactor > 0f)
			{
				mSlice.DoGUI();
			}
		}
	}
}
