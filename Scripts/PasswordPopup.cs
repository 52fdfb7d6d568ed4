/*
 * Asks for a password on behalf of an UpdaterManager and hands the answer back. Check passes a
 * non-empty entry to PassCheck, and Cancel calls CancelPassword. Both hide the popup before
 * calling the manager, and Show must have set the manager first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PasswordPopup : MonoBehaviour
{
	public TMP_Text title;

	public TMP_Text error;

	public TMP_InputField input;

	public Button checkButton;

	public Button cancelButton;

	private UpdaterManager manager;

	public void Show(UpdaterManager manager, bool wrongPassword = false)
	{
		this.manager = manager;
		// Every showing starts with an empty field, and wrongPassword alone decides whether the
		// error line shows.
		input.text = "";
		error.gameObject.SetActive(wrongPassword);
		gameObject.SetActive(true);
		UpdateTranslations();
	}

	/// <summary>
	/// An empty field is ignored: the installer waits for a non-empty password.
	/// </summary>
	public void Check()
	{
		if (input.text != "")
		{
			gameObject.SetActive(false);
			manager.PassCheck(input.text);
		}
	}

	public void Cancel()
	{
		gameObject.SetActive(false);
		manager.CancelPassword();
	}

	public void UpdateTranslations()
	{
		title.text = Localization.getPopup("passwordAsk");
		error.text = Localization.getPopup("passwordErr");
		checkButton.GetComponentInChildren<TMP_Text>().text = Localization.getPopup("passwordCheck");
		cancelButton.GetComponentInChildren<TMP_Text>().text = Localization.getGeneric("cancel");
	}
}
