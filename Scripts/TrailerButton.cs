/*
 * Shows the manager's latest trailer picture and hides itself when there is no trailer ID. Open
 * builds a video address from that ID and the list ID.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class TrailerButton : MonoBehaviour
{
	public UpdaterManager manager;

	public void Reload()
	{
		GetComponent<Image>().sprite = manager.latTrailerPic;
		gameObject.SetActive(!string.IsNullOrEmpty(manager.latTrailerID));
		UpdateTranslations();
	}

	public void Open()
	{
		Application.OpenURL("https://www.youtube.com/watch?v=" + manager.latTrailerID + "&list=" + manager.trailerListID);
	}

	public void UpdateTranslations()
	{
		GetComponentInChildren<TMP_Text>().text = Localization.getGeneric("trailer");
	}
}
