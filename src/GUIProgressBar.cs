using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A bar that fills from the left: the empty image across the whole bar and the fill image cut
	/// to Amount (0..1) of the width.
	/// </summary>
	public class GUIProgressBar : GUIComponent
	{
		private GUIImage mEmpty;
		private GUIImage mFill;
		private float mAmount;

		public GUIProgressBar(PrivotiaApplicationBase app, string name, string emptyDrawable, string fillDrawable) : base(app, name)
		{
			mEmpty = new GUIImage(app, string.Empty, emptyDrawable);
			mEmpty.HorizontalStretch = true;
			mFill = new GUIImage(app, string.Empty, fillDrawable);
			mFill.HorizontalStretch = true;
			mFill.CutImageHorizontal = true;
		}

		public float Amount
		{
			get { return mAmount; }
			set
			{
				mAmount = Mathf.Clamp01(value);
				PlaceFill();
			}
		}

		public override void OnLayout(Rect newPosition)
		{
			base.OnLayout(newPosition);
			mEmpty.Position = Position;
			PlaceFill();
		}

		protected override void Update()
		{
			base.Update();
			mEmpty.DoUpdate();
			mFill.DoUpdate();
		}

		protected override void OnGUI()
		{
			base.OnGUI();
			mEmpty.DoGUI();
			if (mAmount > 0f)
			{
				mFill.DoGUI();
			}
		}

		private void PlaceFill()
		{
			Rect r = Position;
			r.width = Position.width * mAmount;
			mFill.Position = r;
		}
	}
}
