/*
 * Gives static access to the scene's four popups through the instance set in Awake. The getters
 * and AnyPopupOpen throw if they are used before that Awake has run.
 */
using UnityEngine;

public class PopupsManager : MonoBehaviour
{
	private static PopupsManager instance;

	public LanguagesPopup languages;

	public SelfUpdaterUI selfUpdater;

	public DialogPopup dialog;

	public PasswordPopup password;

	public static LanguagesPopup Languages
	{
		get
		{
			return instance.languages;
		}
	}

	public static SelfUpdaterUI SelfUpdater
	{
		get
		{
			return instance.selfUpdater;
		}
	}

	public static DialogPopup Dialog
	{
		get
		{
			return instance.dialog;
		}
	}

	public static PasswordPopup Password
	{
		get
		{
			return instance.password;
		}
	}

	public static bool AnyPopupOpen()
	{
		// A popup counts as open while its own object is active, whatever the state of its
		// parents.
		return Languages.gameObject.activeSelf || SelfUpdater.gameObject.activeSelf || Dialog.gameObject.activeSelf || Password.gameObject.activeSelf;
	}

	private void Awake()
	{
		instance = this;
	}
}
