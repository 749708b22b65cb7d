using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Draws a drawable (a sprite name, or a download URL) in the component's rect. Along an axis
	/// marked to stretch the image fills the rect; along the other it keeps its own size scaled for
	/// the device, shrunk (or cut, with CutImage*) to the rect and centred. An image made with
	/// keepAspect (logos, captchas: images of any size) is fitted into the rect keeping its
	/// proportions. A null drawable name draws nothing.
	/// </summary>
	public class GUIImage : GUIComponent
	{
		#region Members

		private string mDrawableName;
		private IGameDrawable mDrawable;
		private bool mDrawableLoaded;
		private bool mKeepAspect;

		#endregion

		#region Constructors

		protected GUIImage()
		{
		}

		public GUIImage(PrivotiaApplicationBase app, string name, string drawableName)
			: this(app, name, drawableName, false)
		{
		}

		public GUIImage(PrivotiaApplicationBase app, string name, string drawableName, bool keepAspect)
			: base(app, name)
		{
			mDrawableName = drawableName;
			mKeepAspect = keepAspect;
		}

		/// <summary>
		/// Shows the drawable in the image that fills its owner's rect behind the owner's content,
		/// making that image on first use.
		/// </summary>
		internal static void SetBackground(PrivotiaApplicationBase app, ref GUIImage background, string drawableName)
		{
			if (background == null)
			{
				background = new GUIImage(app, string.Empty, drawableName);
				background.HorizontalStretch = true;
				background.VerticalStretch = true;
			}
			background.DrawableName = drawableName;
		}

		#endregion

		#region Getters and Setters

		public string DrawableName
		{
			get { return mDrawableName; }
			set
			{
				if (mDrawableName == value)
				{
					return;
				}
				mDrawableName = value;
				mDrawable = null;
				mDrawableLoaded = false;
			}
		}

		/// <summary>
		/// The drawable of DrawableName, loaded on first use; null when there is no name.
		/// </summary>
		public IGameDrawable Drawable
		{
			get
			{
				if (!mDrawableLoaded)
				{
					mDrawableLoaded = true;
					mDrawable = Game.ResourceManager.GetDrawable(mDrawableName, Position);
				}
				return mDrawable;
			}
		}

		public bool HorizontalStretch { get; set; }

		public bool VerticalStretch { get; set; }

		/// <summary>
		/// Too wide for the rect, the image is cut at the sides instead of squeezed.
		/// </summary>
		public bool CutImageHorizontal { get; set; }

		/// <summary>
		/// Too high for the rect, the image is cut at the top and bottom instead of squeezed.
		/// </summary>
		public bool CutImageVertical { get; set; }

		/// <summary>
		/// Drawn one pixel thick along its shorter side (a separator line).
		/// </summary>
		public bool DrawThin { get; set; }

		/// <summary>
		/// Drawn flipped left to right.
		/// </summary>
		public bool Mirror { get; set; }

		/// <summary>
		/// The design size, else the image's own size.
		/// </summary>
		protected override Vector2 DefaultSize
		{
			get
			{
				Vector2 size = base.DefaultSize;
				if ((size.x <= 0 || size.y <= 0) && Drawable != null)
				{
					return new Vector2(Drawable.Width, Drawable.Height);
				}
				return size;
			}
		}

		#endregion

		#region Drawing

		protected override void OnGUI()
		{
			base.OnGUI();
			if (Event.current.type == EventType.Repaint)
			{
				DrawImage(Drawable);
			}
		}

		/// <summary>
		/// Draws the drawable in the component's rect by the image's stretch, cut and mirror
		/// settings.
		/// </summary>
		protected void DrawImage(IGameDrawable drawable)
		{
			if (drawable == null)
			{
				return;
			}
			Rect position = Position;
			Rect subset = new Rect(0, 0, 1, 1);
			float width = drawable.Width;
			float height = drawable.Height;
			if (width > 0 && height > 0)
			{
				if (mKeepAspect)
				{
					float fit = Mathf.Min(position.width / width, position.height / height);
					position = Centred(position, width * fit, height * fit);
				}
				else
				{
					float scale = Game.ResourceManager.Scale;
					float w = HorizontalStretch ? position.width : width * scale;
					float h = VerticalStretch ? position.height : height * scale;
					if (w > position.width)
					{
						if (CutImageHorizontal)
						{
							subset.width = position.width / w;
							subset.x = (1f - subset.width) / 2f;
						}
						w = position.width;
					}
					if (h > position.height)
					{
						if (CutImageVertical)
						{
							subset.height = position.height / h;
							subset.y = (1f - subset.height) / 2f;
						}
						h = position.height;
					}
					position = Centred(position, w, h);
				}
			}
			if (DrawThin)
			{
				if (position.width <= position.height)
				{
					position = Centred(position, 1f, position.height);
				}
				else
				{
					position = Centred(position, position.width, 1f);
				}
			}
			if (Mirror)
			{
				subset = new Rect(subset.xMax, subset.y, -subset.width, subset.height);
			}
			drawable.DrawSubset(position, subset);
		}

		private static Rect Centred(Rect area, float width, float height)
		{
			Rect r = new Rect(0, 0, width, height);
			r.center = area.center;
			return r;
		}

		#endregion
	}
}
