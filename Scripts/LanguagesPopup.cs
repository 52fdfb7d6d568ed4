/*
 * Opens and closes the language-choice popup and fills its title and back-button texts from
 * Localization; Show refreshes them each time it opens.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LanguagesPopup : MonoBehaviour
{
	public TMP_Text title;

	public Button backButton;

	public void Show()
	{
		gameObject.SetActive(true);
		UpdateTranslations();
	}

	public void Cancel()
	{
		gameObject.SetActive(false);
	}

	public void UpdateTranslations()
	{
		title.text = Localization.getSettings("languageSelection");
		backButton.GetComponentInChildren<TMP_Text>().text = Localization.getGeneric("back");
	}
}
