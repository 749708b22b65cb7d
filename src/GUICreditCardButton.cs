using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A round icon button with a caption beside it (add a card, delete a card). Toogle turns the
	/// icon a quarter (an open "+" becomes an "x").
	/// </summary>
	public class GUICreditCardButton : GUILayoutPanel
	{
		public GUICreditCardButton(PrivotiaApplicationBase app, string name) : base(app, name, null)
		{
			AddChild(Button = new GUIButton(app, string.Empty, null));
			AddChild(Label = new GUILabel(app, string.Empty, string.Empty, app.Resources.FindCardFont));
			Label.Alignment = TextAnchor.MiddleLeft;
		}

		public GUIButton Button { get; private set; }

		public GUILabel Label { get; private set; }

		public void Toogle(bool toggled)
		{
			Button.Toogle(toggled);
			Button.Rotation = toggled ? 45f : 0f;
		}

		/// <summary>
		/// The icon a square at the left, the caption in the rest.
		/// </summary>
		protected override void LayoutChildren()
		{
			float side = Mathf.Min(Position.height, Position.width);
			Button.OnLayout(new Rect(Position.x, Position.y, side, Position.height));
			Rect label = Position;
			label.xMin = Position.x + side;
			Label.OnLayout(label);
		}
	}
}
