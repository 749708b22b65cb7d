using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A form row: a caption over an input (DataInput), and an error line under it that shows only
	/// in error mode. EnterErrorMode shows the server's error term (an empty term keeps the row in
	/// the error shape, so two rows side by side stay aligned); EnterNormalMode hides it again.
	/// </summary>
	public abstract class GUIFormInputError<T> : GUIValidationInput, IErrorInput where T : GUIComponent
	{
		private const float CaptionShare = 0.35f;
		private const float ErrorShare = 0.25f;

		private bool mIsError;

		protected GUIFormInputError(PrivotiaApplicationBase app, string name) : base(app, name, null)
		{
			AddChild(Caption = new GUILabel(app, string.Empty, string.Empty, app.Resources.DefaultFont));
			Caption.Alignment = TextAnchor.MiddleLeft;
			AddChild(DataInput = CreateDataInput(app));
			AddChild(Error = new GUILabel(app, string.Empty, string.Empty, app.Resources.DefaultFont));
			Error.Alignment = TextAnchor.UpperLeft;
			Error.TextClip = true;
			Error.Visible = false;
		}

		public GUILabel Caption { get; private set; }

		public T DataInput { get; private set; }

		public GUILabel Error { get; private set; }

		public bool IsError
		{
			get { return mIsError; }
		}

		/// <summary>
		/// The design size of a form row (half a form's width), unless its place in a layout gives one.
		/// </summary>
		protected override Vector2 DefaultSize
		{
			get
			{
				Vector2 size = base.DefaultSize;
				return size.x > 0f && size.y > 0f ? size : new Vector2(300f, 90f);
			}
		}

		public void EnterErrorMode(string term)
		{
			mIsError = true;
			Error.SetResourceText(term);
			Error.Visible = true;
			LayoutChildren();
		}

		public void EnterNormalMode()
		{
			mIsError = false;
			GUIField field = DataInput as GUIField;
			if (field != null)
			{
				field.HasError = false;
			}
			Error.Text = string.Empty;
			Error.Visible = false;
			LayoutChildren();
		}

		public void SetFontInfo(GameFontInfo captionFont, GameFontInfo inputFont, GameFontInfo errorFont)
		{
			Caption.SetFontInfo(captionFont);
			SetInputFont(inputFont);
			Error.SetFontInfo(errorFont);
		}

		protected abstract T CreateDataInput(PrivotiaApplicationBase app);

		protected abstract void SetInputFont(GameFontInfo font);

		/// <summary>
		/// Caption on top, the input below; in error mode the error line takes the bottom.
		/// </summary>
		protected override void LayoutChildren()
		{
			Rect all = Position;
			Rect caption = all;
			caption.height = all.height * CaptionShare;
			Caption.OnLayout(caption);
			Rect input = all;
			input.yMin = caption.yMax;
			if (mIsError)
			{
				Rect error = all;
				error.yMin = all.yMax - all.height * ErrorShare;
				input.yMax = error.yMin;
				Error.OnLayout(error);
			}
			DataInput.OnLayout(input);
		}
	}
}
