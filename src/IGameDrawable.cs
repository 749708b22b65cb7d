using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Something the resource manager can draw: a sprite or a downloaded texture.
	/// </summary>
	public interface IGameDrawable
	{
		float Width { get; }
		float Height { get; }

		void Draw(Rect position);

		/// <summary>Draws the part of the image given in 0..1 texture coordinates.</summary>
		void DrawSubset(Rect position, Rect subset);
	}
}
