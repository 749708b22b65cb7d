using System;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A font as the designer sets it: name, normal and big size, and the normal, selected and
	/// secondary colours. Public fields, because GameFontInfoUtility reads and writes them by
	/// reflection.
	/// </summary>
	[Serializable]
	public class GameFontInfo
	{
		public string FontName;
		public int Size;
		public int BigSize;
		public Color color;
		public Color selectedColor;
		public Color SecondaryColor;

		public GameFontInfo(string fontName, int size, Color textColor)
		{
			FontName = fontName;
			Size = size;
			BigSize = size * 2;
			color = textColor;
			selectedColor = Color.white;
			SecondaryColor = Color.gray;
		}

		public GameFontInfo(GameFontInfo other)
		{
			FontName = other.FontName;
			Size = other.Size;
			BigSize = other.BigSize;
			color = other.color;
			selectedColor = other.selectedColor;
			SecondaryColor = other.SecondaryColor;
		}
	}
}
