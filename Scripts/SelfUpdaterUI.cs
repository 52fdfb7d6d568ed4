/*
 * Shows the state of KolossusVersionManager.instance in a popup with a message, a progress bar,
 * and update and quit buttons. Awake subscribes to the manager's state callback, so the texts
 * follow every state change, even while the popup is hidden. Show refreshes the texts when the
 * popup opens.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SelfUpdaterUI : MonoBehaviour
{
	public TMP_Text title;

	public TMP_Text text;

	public Image progressBar;

	public Button updateButton;

	public Button closeButton;

	public float downloadPercentage
	{
		get
		{
			// The bar's fill runs from 0 to 1 while the property runs from 0 to 100, so setting 45
			// gives a fill of 0.45.
			return progressBar.fillAmount * 100f;
		}
		set
		{
			progressBar.fillAmount = value / 100f;
		}
	}

	private void Awake()
	{
		// KolossusVersionManager.instance must already be set when this Awake runs.
		KolossusVersionManager.instance.updateStateCallback.AddListener(delegate
		{
			UpdateTranslations();
		});
	}

	public void Show()
	{
		gameObject.SetActive(true);
		UpdateTranslations();
	}

	public void UpdateTranslations()
	{
		KolossusVersionManager manager = KolossusVersionManager.instance;
		title.text = Localization.getKolossusUpdater("kolossusSelfUpdater");
		// States that are not listed keep the previous message.
		switch (manager.state)
		{
		case KolossusVersionManager.State.Updated:
			text.text = Localization.getKolossusUpdater("kolossusUpdated").Replace("{cur}", manager.currentVersion.niceNumber());
			break;
		case KolossusVersionManager.State.Obsolete:
			text.text = Localization.getKolossusUpdater("kolossusObsolete");
			break;
		case KolossusVersionManager.State.Unsupported:
			text.text = Localization.getKolossusUpdater("kolossusUnsupported");
			break;
		case KolossusVersionManager.State.Connecting:
			text.text = Localization.getUpdaterManager("connecting");
			break;
		case KolossusVersionManager.State.NoConnexion:
			text.text = Localization.getUpdaterManager("noConnexion");
			break;
		case KolossusVersionManager.State.Error:
			text.text = Localization.getUpdaterManager("error") + "\n" + manager.errorCode;
			break;
		}
		// Update is offered only for the Obsolete and Unsupported states.
		updateButton.gameObject.SetActive(manager.state == KolossusVersionManager.State.Obsolete || manager.state == KolossusVersionManager.State.Unsupported);
		updateButton.GetComponentInChildren<TMP_Text>().text = Localization.getUpdaterManager("update");
		closeButton.GetComponentInChildren<TMP_Text>().text = Localization.getGeneric("quit");
	}
}
