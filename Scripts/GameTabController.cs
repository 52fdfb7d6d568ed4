/*
 * Builds one tab button per game name and keeps their look in step with the selected tab: white
 * for the selected one, gray for the rest. Clicking a tab reports its game to onSelect and then
 * recolours all tabs.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GameTabController : MonoBehaviour
{
	public void Setup(List<string> games, UnityAction<string> onSelect)
	{
		foreach (string game in games)
		{
			GameObject tab = new GameObject(game);
			tab.transform.SetParent(transform);
			tab.AddComponent<Image>();
			tab.AddComponent<Button>().onClick.AddListener(delegate
			{
				onSelect(game);
				RefreshButtonsAppearence(game);
			});
			GameObject label = new GameObject("Label");
			label.transform.SetParent(tab.transform);
			label.AddComponent<TMP_Text>().text = game;
		}
		// The first game starts selected; an empty list throws here.
		RefreshButtonsAppearence(games[0]);
	}

	public void RefreshButtonsAppearence(string game)
	{
		foreach (Transform tab in transform)
		{
			// Tabs are matched by object name, which is the game name given to Setup.
			tab.GetComponent<Image>().color = (tab.name == game) ? Color.white : Color.gray;
		}
	}

	public void RefreshAvailability(bool available)
	{
		foreach (Transform tab in transform)
		{
			tab.GetComponent<Button>().interactable = available;
		}
	}
}
