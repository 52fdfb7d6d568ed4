/*
 * Flag button that switches the app language to its own code and closes the language popup.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class LanguageButton : MonoBehaviour
{
	public string language = "";

	public void SetFlag(Sprite newFlag)
	{
		GetComponent<Image>().sprite = newFlag;
	}

	public void Clicked()
	{
		Localization.ChangeLanguage(language);
		PopupsManager.Languages.Cancel();
	}
}
