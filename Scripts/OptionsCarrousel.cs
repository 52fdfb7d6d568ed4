using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one available option at a time; the arrows step through the available ones.
/// </summary>
public class OptionsCarrousel : MonoBehaviour
{
	public const int INSTALL = 0;

	public const int UPDATE = 1;

	public const int REPAIR = 2;

	public const int UNINSTALL = 3;

	public const int CANCEL = 4;

	/// <summary>
	/// One button per option, indexed by the constants above.
	/// </summary>
	public Button[] options;

	public Button previous;

	public Button next;

	private readonly bool[] available = new bool[5];

	private int current;

	private void Awake()
	{
		Refresh();
	}

	public void Set(int option)
	{
		current = option;
		Refresh();
	}

	public void SwitchInstall(bool on)
	{
		Switch(INSTALL, on);
	}

	public void SwitchUpdate(bool on)
	{
		Switch(UPDATE, on);
	}

	public void SwitchRepair(bool on)
	{
		Switch(REPAIR, on);
	}

	public void SwitchUninstall(bool on)
	{
		Switch(UNINSTALL, on);
	}

	public void SwitchCancel(bool on)
	{
		Switch(CANCEL, on);
	}

	public void Step(int direction)
	{
		current = Following(direction);
		Refresh();
	}

	public void UpdateTranslations()
	{
		string[] ids = new string[4] { "install", "update", "repair", "uninstall" };
		for (int i = 0; i < ids.Length; i++)
		{
			options[i].GetComponentInChildren<TMP_Text>().text = Localization.getUpdaterManager(ids[i]);
		}
		options[CANCEL].GetComponentInChildren<TMP_Text>().text = Localization.getGeneric("cancel");
	}

	private void Switch(int option, bool on)
	{
		available[option] = on;
		Refresh();
	}

	/// <summary>
	/// The next available option in that direction, wrapping around; the current one when none is.
	/// </summary>
	private int Following(int direction)
	{
		for (int i = 1; i <= options.Length; i++)
		{
			int option = (current + direction * i + options.Length) % options.Length;
			if (available[option])
			{
				return option;
			}
		}
		return current;
	}

	private void Refresh()
	{
		if (!available[current])
		{
			current = Following(1);
		}
		for (int i = 0; i < options.Length; i++)
		{
			options[i].gameObject.SetActive(i == current && available[i]);
		}
		bool several = available.Count((bool a) => a) > 1;
		previous.gameObject.SetActive(several);
		next.gameObject.SetActive(several);
	}
}
