/*
 * Keeps the current language code, chosen lazily from the saved preference or the system language.
 * It looks up texts in translation tables, falling back to the first language. ChangeLanguage
 * saves the choice and broadcasts UpdateTranslations to every object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	/// <summary>
	/// languages and systemLanguages are matched by index, and languages[0], "en", is the fallback
	/// for every lookup.
	/// </summary>
	public static List<string> languages = new List<string> { "en", "fr", "es", "it", "pl", "pt" };

	public static List<SystemLanguage> systemLanguages = new List<SystemLanguage> { SystemLanguage.English, SystemLanguage.French, SystemLanguage.Spanish, SystemLanguage.Italian, SystemLanguage.Polish, SystemLanguage.Portuguese };

	private static string _language = "";

	public static string language
	{
		get
		{
			// On first read, loads the saved or system language without saving it or broadcasting
			// a change.
			if (_language == "")
			{
				ChangeLanguage(PlayerPrefs.GetString("Language", GetLanguage(Application.systemLanguage)), false);
			}
			return _language;
		}
		private set
		{
			_language = value;
		}
	}

	/// <summary>
	/// loc must list texts in the order of languages; for "fr" it returns loc[1].
	/// </summary>
	public static string Translate(string[] loc)
	{
		if (loc.Length != languages.Count)
		{
			Debug.LogError("Translation array incomplete or has too many items");
			return "ARRAY ERROR";
		}
		if (languages.IndexOf(language) == -1)
		{
			return "LANG ERR";
		}
		return loc[languages.IndexOf(language)];
	}

	public static string getGeneric(string ID, string lang = "")
	{
		return getTranslation(Translations.Generic.Instance, ID, lang);
	}

	public static string getUpdaterManager(string ID, string lang = "")
	{
		return getTranslation(Translations.UpdaterManagerTexts.Instance, ID, lang);
	}

	public static string getKolossusUpdater(string ID, string lang = "")
	{
		return getTranslation(Translations.KolossusUpdaterTexts.Instance, ID, lang);
	}

	public static string getPopup(string ID, string lang = "")
	{
		return getTranslation(Translations.Popups.Instance, ID, lang);
	}

	public static string getSettings(string ID, string lang = "")
	{
		return getTranslation(Translations.Settings.Instance, ID, lang);
	}

	public static string getDiscordWidget(string ID, string lang = "")
	{
		return getTranslation(Translations.DiscordWidget.Instance, ID, lang);
	}

	public static string getDiscordRichPresence(string ID, string lang = "")
	{
		return getTranslation(Translations.DiscordRichPresence.Instance, ID, lang);
	}

	/// <summary>
	/// An empty lang uses the current language, and an unknown code falls back to "en". An empty
	/// translation falls back to the English text. If the lookup throws, the result is "NOTFOUND :
	/// " plus the ID.
	/// </summary>
	public static string getTranslation(Translations.DB database, string ID, string lang = "")
	{
		if (string.IsNullOrEmpty(lang))
		{
			lang = language;
		}
		lang = lang.ToLower();
		if (!languages.Contains(lang))
		{
			lang = languages[0];
		}
		string text = "NOTFOUND : " + ID;
		try
		{
			text = database.GetRow(ID).GetStringData(lang);
			if (text == string.Empty && lang != languages[0])
			{
				text = database.GetRow(ID).GetStringData(languages[0]);
			}
		}
		catch
		{
			Debug.Log("NOTFOUND : " + ID);
		}
		return text;
	}

	public static void ChangeLanguage(string newLang, bool sendUpdate = true)
	{
		// While _language is still unset, even the same code goes through, so the first call
		// always assigns a value.
		if (_language == "" || newLang.ToLower() != _language)
		{
			if (languages.Contains(newLang.ToLower()))
			{
				language = newLang.ToLower();
				if (sendUpdate)
				{
					PlayerPrefs.SetString("Language", language);
					UpdateAllTranslations();
				}
			}
			else
			{
				if (language == "")
				{
					ChangeLanguage("en", sendUpdate);
				}
				Debug.LogWarning("Trying to stablish an invalid language");
			}
		}
	}

	/// <summary>
	/// Reaches every object that has a Transform; DontRequireReceiver keeps objects without an
	/// UpdateTranslations method from raising errors.
	/// </summary>
	public static void UpdateAllTranslations()
	{
		foreach (Transform transform in Object.FindObjectsOfType<Transform>())
		{
			transform.SendMessage("UpdateTranslations", SendMessageOptions.DontRequireReceiver);
		}
	}

	public static string GetLanguage(SystemLanguage l)
	{
		if (!systemLanguages.Contains(l))
		{
			return languages[0];
		}
		return languages[systemLanguages.IndexOf(l)];
	}

	public void SetLanguage(string newLang)
	{
		ChangeLanguage(newLang);
	}
}
