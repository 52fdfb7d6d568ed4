/*
 * A modal dialog whose title, message and buttons depend on a Type chosen in Show. Show stores the
 * type and its data and rebuilds the buttons under buttonsParent, either from the given
 * OptionButtons or from a default set for the type when none are given. It then activates itself
 * and fills its texts through UpdateTranslations, which can be run again after a language change.
 * Buttons made through CreateButtonAction close the dialog before running their action. Cancel and
 * Close share closeAction, which is set only for the two free-space types.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DialogPopup : MonoBehaviour
{
	public enum Type
	{
		Nothing,
		Info,
		CancelDownload,
		CancelInstall,
		InstallFinish,
		UninstallFinish,
		WaitCloseGame,
		Uninstall,
		NoFreeSpaceDownload,
		NoFreeSpaceInstall
	}

	/// <summary>
	/// Colours of the default buttons: green for ok and yes, red for no and cancel.
	/// </summary>
	public static Color green = Color.green;

	public static Color red = Color.red;

	public TMP_Text title;

	public TMP_Text text;

	public Transform buttonsParent;

	private Type type;

	/// <summary>
	/// For Info this is a popup text key; the four-line form used by the free-space types is read
	/// in UpdateTranslations.
	/// </summary>
	private string data = "";

	private UnityAction closeAction;

	private bool noFreeSpace
	{
		get
		{
			return type == Type.NoFreeSpaceDownload || type == Type.NoFreeSpaceInstall;
		}
	}

	public void Show(Type type, string data = "", UnityAction action = null, params OptionButton[] buttons)
	{
		// Nothing leaves the dialog and its current buttons untouched.
		if (type == Type.Nothing)
		{
			return;
		}
		this.type = type;
		this.data = data;
		// Only free-space dialogs store the action, so that Cancel runs it on close; for other
		// types the action reaches only the default buttons.
		closeAction = noFreeSpace ? action : null;
		if (buttons.Length == 0)
		{
			buttons = DefaultButtons(action);
		}
		// The old buttons are destroyed before the new set is built.
		foreach (Transform button in buttonsParent)
		{
			Destroy(button.gameObject);
		}
		foreach (OptionButton option in buttons)
		{
			// Each button's object is named by its textID, which UpdateTranslations later uses as
			// a generic text key for the button's label.
			GameObject button = new GameObject(option.textID);
			button.transform.SetParent(buttonsParent);
			button.AddComponent<Image>().color = option.color;
			button.AddComponent<Button>().onClick.AddListener(option.action);
			GameObject label = new GameObject("Label");
			label.transform.SetParent(button.transform);
			label.AddComponent<TMP_Text>();
		}
		gameObject.SetActive(true);
		UpdateTranslations();
	}

	public void Show(Type type, UnityAction action, params OptionButton[] buttons)
	{
		Show(type, "", action, buttons);
	}

	public UnityAction CreateButtonAction(UnityAction action)
	{
		return delegate
		{
			Close();
			action();
		};
	}

	/// <summary>
	/// Closing a free-space dialog without one of its buttons runs the action given to Show.
	/// </summary>
	public void Cancel()
	{
		// The action is copied before Close clears closeAction, so it still runs.
		UnityAction action = closeAction;
		Close();
		if (action != null)
		{
			action();
		}
	}

	private void Close()
	{
		closeAction = null;
		gameObject.SetActive(false);
	}

	private OptionButton[] DefaultButtons(UnityAction action)
	{
		switch (type)
		{
		case Type.Info:
			// Ok only closes the dialog, because Info stores no closeAction for Cancel to run.
			return new OptionButton[1] { new OptionButton("ok", green, Cancel) };
		case Type.CancelDownload:
		case Type.CancelInstall:
		case Type.Uninstall:
			return new OptionButton[2] { new OptionButton("yes", green, CreateButtonAction(action)), new OptionButton("no", red, Cancel) };
		case Type.InstallFinish:
		case Type.UninstallFinish:
			// The finish dialogs offer one button, keyed cancel, which closes the dialog and then
			// runs the action.
			return new OptionButton[1] { new OptionButton("cancel", red, CreateButtonAction(action)) };
		default:
			// WaitCloseGame and the free-space types get no default buttons, so a free-space
			// action runs only through Cancel.
			return new OptionButton[0];
		}
	}

	public void UpdateTranslations()
	{
		// Only Uninstall and the free-space types have a title, and an empty title hides its
		// object.
		title.text = (type == Type.Uninstall) ? Localization.getPopup("uninstall") : (noFreeSpace ? Localization.getPopup("notEnoughSpace") : "");
		title.gameObject.SetActive(title.text != "");
		switch (type)
		{
		case Type.Info:
			text.text = Localization.getPopup(data);
			break;
		case Type.CancelDownload:
			text.text = Localization.getPopup("cancelDownload");
			break;
		case Type.CancelInstall:
			text.text = Localization.getPopup("cancelInstall");
			break;
		case Type.InstallFinish:
			text.text = Localization.getPopup("installFinish");
			break;
		case Type.UninstallFinish:
			text.text = Localization.getPopup("uninstallFinish");
			break;
		case Type.WaitCloseGame:
			text.text = Localization.getPopup("waitingCloseGame");
			break;
		case Type.Uninstall:
			text.text = Localization.getPopup("uninstallCheck");
			break;
		case Type.NoFreeSpaceDownload:
		case Type.NoFreeSpaceInstall:
			// data holds the needed MB, the free MB, the MB to free and the disk, one a line.
			string[] lines = data.Split('\n');
			text.text = Localization.getPopup((type == Type.NoFreeSpaceDownload) ? "notEnoughSpaceDownload" : "notEnoughSpaceInstall").Replace("{needed}", lines[0]).Replace("{free}", lines[1]) + "\n" + Localization.getPopup("notEnoughSpaceFree").Replace("{sub}", lines[2]).Replace("{disk}", lines[3]);
			break;
		}
		foreach (Transform button in buttonsParent)
		{
			button.GetComponentInChildren<TMP_Text>().text = Localization.getGeneric(button.name);
		}
	}
}
