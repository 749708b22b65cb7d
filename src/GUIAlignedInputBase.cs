using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A caption on the left and an input on the right (a details form row); SetError shows an
	/// error term under the input, an empty term removes it.
	/// </summary>
	public abstract class GUIAlignedInputBase<TInner> : GUILayoutPanel where TInner : GUIComponent
	{
		private const float LabelShare = 0.4f;
		private const float ErrorShare = 0.35f;

		public GUILabel mLabel;

		private GUILabel mError;

		protected GUIAlignedInputBase(PrivotiaApplicationBase app, string name, string captionTerm, TInner inner) : base(app, name, null)
		{
			AddChild(mLabel = new GUILabel(app, string.Empty, string.Empty, app.Resources.PersonalDetailsLabelFont));
			mLabel.SetResourceText(captionTerm);
			mLabel.Alignment = TextAnchor.MiddleLeft;
			AddChild(InnerComponent = inner);
			AddChild(mError = new GUILabel(app, string.Empty, string.Empty, app.Resources.DefaultLoginErrorFont));
			mError.Alignment = TextAnchor.MiddleLeft;
			mError.TextClip = true;
			mError.Visible = false;
		}

		public TInner InnerComponent { get; private set; }

		/// <summary>
		/// The design size of a details row, unless its place in a layout gives one.
		/// </summary>
		protected override Vector2 DefaultSize
		{
			get
			{
				Vector2 size = base.DefaultSize;
				return size.x > 0f && size.y > 0f ? size : new Vector2(675f, 60f);
			}
		}

		public void SetError(string term)
		{
			if (string.IsNullOrEmpty(term))
			{
				mError.Text = string.Empty;
				mError.Visible = false;
			}
			else
			{
				mError.SetResourceText(term);
				mError.Visible = true;
			}
			OnErrorShown(mError.Visible);
			LayoutChildren();
		}

		/// <summary>
		/// Called when the error is shown or removed, before the row lays out again.
		/// </summary>
		protected virtual void OnErrorShown(bool shown)
		{
		}

		protected override void LayoutChildren()
		{
			Rect label = Position;
			label.width = Position.width * LabelShare;
			mLabel.OnLayout(label);
			Rect input = Position;
			input.xMin = label.xMax;
			if (mError.Visible)
			{
				Rect error = input;
				error.yMin = input.yMax - input.height * ErrorShare;
				input.yMax = error.yMin;
				mError.OnLayout(error);
			}
			InnerComponent.OnLayout(input);
		}
	}
}
