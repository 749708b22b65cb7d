using UnityEngine;
namespace AssemblyCSharp
{
	public class GUIBackgroundImage : GUIImage
	{
		public GUIBackgroundImage (PrivotiaApplicationBase game, string name, string drawable) : base (game, name, drawable)
		{
		}
		
		protected override void OnGUI () {
			GLRenderer.BeginGroup( Position );
			// Width keeps the image proportional to the panel height, then the rect is centred in the
			// group's own coordinates, so wider images spill past the sides; the group clips them.
			var width = GameCommon.GetWidthProportionalStrech( Position.height, Drawable );
			Rect posRect = new Rect( 0, 0, width , Position.height );
			posRect.center = new Vector2( Position.width / 2, Position.height / 2 );
			Drawable.Draw ( posRect );
			GLRenderer.EndGroup();
		}
	}
}
