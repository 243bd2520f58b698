/*
 * Service singleton that maps font keys to fonts, building the map in Awake from the inspector
 * array. It also turns the localized "MENU_LANGUAGE_DIRECTION" string into a LanguageDirection.
 */
using Brimedor;
using Polyglot;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager : ServiceSingleton<LocalizationManager>
{
	[Serializable]
	public class LanguageFont
	{
		public string Key;
		public Font font;
	}

	private Dictionary<string, Font> languageFonts;

	[SerializeField]
	private Font defaultFont;

	[SerializeField]
	private LanguageFont[] fonts;
	

	void Awake()
	{
		base.Awake();
		languageFonts = new Dictionary<string, Font>();
		foreach (LanguageFont font in fonts)
		{
			// With duplicate keys, the later entry wins.
			languageFonts[font.Key] = font.font;
		}
	}

	public static Font GetFont(string fontKey)
	{
		if (Instance.languageFonts.ContainsKey(fontKey))
		{
			return Instance.languageFonts[fontKey];
		}

		// Unknown keys get the default font.
		return Instance.defaultFont;
	}

	public static LanguageDirection GetLanguageDirection(string direction)
	{
		if (direction == "ltr")
		{
			return LanguageDirection.LeftToRight;
		}
		if (direction == "rtl")
		{
			return LanguageDirection.RightToLeft;
		}

		// Any value other than "ltr" or "rtl" falls back to left-to-right.
		return LanguageDirection.LeftToRight;
	}

	public static LanguageDirection GetLanguageDirection()
	{
		return GetLanguageDirection(Localization.Get("MENU_LANGUAGE_DIRECTION"));
	}
}
