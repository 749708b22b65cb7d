using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A drawable backed by a texture: a sprite from the Resources or an image downloaded from a
	/// URL (the texture is replaced once the download is done).
	/// </summary>
	public class GameTextureDrawable : IGameDrawable
	{
		private Texture2D mTexture;

		public GameTextureDrawable(Texture2D texture)
		{
			mTexture = texture;
		}

		public Texture2D Texture
		{
			get { return mTexture; }
			set { mTexture = value; }
		}

		public float Width
		{
			get { return mTexture.width; }
		}

		public float Height
		{
			get { return mTexture.height; }
		}

		public void Draw(Rect position)
		{
			DrawSubset(position, new Rect(0, 0, 1, 1));
		}

		public void DrawSubset(Rect position, Rect subset)
		{
			Rect clipped = position;
			if (!GLRenderer.Clip(ref clipped))
			{
				return;
			}
			// The part cut away by the group is cut from the texture coordinates too.
			if (position.width > 0 && position.height > 0 && clipped != position)
			{
				float u0 = subset.x + subset.width * (clipped.xMin - position.xMin) / position.width;
				float u1 = subset.x + subset.width * (clipped.xMax - position.xMin) / position.width;
				float v0 = subset.y + subset.height * (clipped.yMin - position.yMin) / position.height;
				float v1 = subset.y + subset.height * (clipped.yMax - position.yMin) / position.height;
				subset = Rect.MinMaxRect(u0, v0, u1, v1);
			}
			GUI.DrawTextureWithTexCoords(clipped, mTexture, subset);
		}
	}
}
