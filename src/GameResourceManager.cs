using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The application's resources: the layout documents (Resources/Layouts), the drawables by
	/// name or download URL, the scaling from design to screen pixels, and the texts of the terms
	/// through the current language source.
	/// </summary>
	public class GameResourceManager
	{
		/// <summary>The text resource holding every layout document.</summary>
		public const string LayoutsResource = "Layouts";

		private PrivotiaApplicationBase mApp;
		private Dictionary<string, GameLayout> mLayouts;
		private Dictionary<string, GameTextureDrawable> mDrawables = new Dictionary<string, GameTextureDrawable>();

		public GameResourceManager(PrivotiaApplicationBase app)
		{
			mApp = app;
		}

		/// <summary>
		/// The texts of the current language; null until terms are loaded, when every term shows
		/// as itself.
		/// </summary>
		public IGameLanguageResource LanguageResource { get; set; }

		/// <summary>
		/// Screen pixels per design pixel: the screen layout's design size fitted into the
		/// screen.
		/// </summary>
		public float Scale
		{
			get
			{
				GameLayout screen = GetLayout(AppLayoutNames.binary);
				if (screen == null || screen.Width <= 0 || screen.Height <= 0 || Screen.width <= 0 || Screen.height <= 0)
				{
					return 1f;
				}
				return Mathf.Min(Screen.width / screen.Width, Screen.height / screen.Height);
			}
		}

		public float AdjustDimention(float value)
		{
			return value * Scale;
		}

		/// <summary>The layout document of the name, or null when there is none.</summary>
		public GameLayout GetLayout(string layoutName)
		{
			if (mLayouts == null)
			{
				mLayouts = LoadLayouts();
			}
			GameLayout layout;
			if (layoutName != null && mLayouts.TryGetValue(layoutName, out layout))
			{
				return layout;
			}
			return null;
		}

		/// <summary>
		/// The drawable of a sprite name or of a download URL; null for no name. The same name
		/// always gives the same drawable.
		/// </summary>
		public IGameDrawable GetDrawable(string name, Rect position)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			GameTextureDrawable drawable;
			if (mDrawables.TryGetValue(name, out drawable))
			{
				return drawable;
			}
			if (IsUrl(name))
			{
				Texture2D placeholder = new Texture2D(0, 0);
				placeholder.name = name;
				drawable = new GameTextureDrawable(placeholder);
				mApp.StartCoroutine(Download(name, drawable));
			}
			else
			{
				Texture2D texture = UnityEngine.Resources.Load<Texture2D>(name);
				if (texture == null)
				{
					texture = new Texture2D(0, 0);
				}
				texture.name = name;
				drawable = new GameTextureDrawable(texture);
			}
			mDrawables[name] = drawable;
			return drawable;
		}

		public bool HasTerm(string term)
		{
			return term != null && LanguageResource != null && LanguageResource.HasKey(term);
		}

		/// <summary>The text of the term in the current language, or the term itself.</summary>
		public string InternalGetStringResource(string term)
		{
			if (term == null)
			{
				return string.Empty;
			}
			if (LanguageResource == null)
			{
				return term;
			}
			return LanguageResource.GetByKey(term);
		}

		public GameStringResource GetStringResource(string term)
		{
			return new GameStringResource(InternalGetStringResource(term));
		}

		private static bool IsUrl(string name)
		{
			return name.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
				|| name.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
				|| name.StartsWith("file://", StringComparison.OrdinalIgnoreCase);
		}

		private IEnumerator Download(string url, GameTextureDrawable drawable)
		{
			WWW www = new WWW(url);
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				Texture2D texture = www.texture;
				if (texture != null)
				{
					texture.name = url;
					drawable.Texture = texture;
				}
			}
			else
			{
				GameLogger.ErrorLog("drawable download failed: " + url + " " + www.error);
			}
		}

		/// <summary>
		/// Reads the layout documents: a line "layout NAME WIDTH HEIGHT" starts a document, each
		/// following line "ELEMENT X Y WIDTH HEIGHT" gives an element's design rect in it; blank
		/// lines and lines starting with '#' are skipped.
		/// </summary>
		private static Dictionary<string, GameLayout> LoadLayouts()
		{
			Dictionary<string, GameLayout> layouts = new Dictionary<string, GameLayout>();
			TextAsset asset = UnityEngine.Resources.Load<TextAsset>(LayoutsResource);
			if (asset == null)
			{
				GameLogger.ErrorLog("layout resource missing: " + LayoutsResource);
				return layouts;
			}
			GameLayout current = null;
			int lineNumber = 0;
			foreach (string rawLine in asset.text.Split('\n'))
			{
				lineNumber++;
				string line = rawLine.Trim();
				if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
				{
					continue;
				}
				string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts[0] == "layout" && parts.Length == 4)
				{
					current = new GameLayout(parts[1], Number(parts[2], lineNumber), Number(parts[3], lineNumber));
					layouts[current.Name] = current;
				}
				else if (parts.Length == 5 && current != null)
				{
					current.SetElement(parts[0], new Rect(Number(parts[1], lineNumber), Number(parts[2], lineNumber),
						Number(parts[3], lineNumber), Number(parts[4], lineNumber)));
				}
				else
				{
					throw new FormatException(LayoutsResource + " line " + lineNumber + ": " + line);
				}
			}
			return layouts;
		}

		private static float Number(string text, int lineNumber)
		{
			float value;
			if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				throw new FormatException(LayoutsResource + " line " + lineNumber + ": not a number: " + text);
			}
			return value;
		}
	}
}
