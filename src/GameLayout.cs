using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// One layout document: its design size and the design rect of each element by name.
	/// </summary>
	public class GameLayout
	{
		private Dictionary<string, Rect> mElements = new Dictionary<string, Rect>();

		public GameLayout(string name, float width, float height)
		{
			Name = name;
			Width = width;
			Height = height;
		}

		public string Name { get; private set; }

		public float Width { get; private set; }

		public float Height { get; private set; }

		public Rect Bounds
		{
			get { return new Rect(0, 0, Width, Height); }
		}

		public void SetElement(string name, Rect design)
		{
			mElements[name] = design;
		}

		public bool TryGetElement(string name, out Rect design)
		{
			return mElements.TryGetValue(name, out design);
		}
	}
}
