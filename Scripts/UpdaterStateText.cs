/*
 * Rebuilds one status text from the manager on every state, download-data or game change, and once
 * at Start. Each state picks its Localization key and fills in the version and progress values. A
 * disabled launcher overrides every state. Sizes are shown in MB with one decimal, and the time
 * left as hours:minutes:seconds.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// The game's state line under its panel, following the manager's state, download data and game.
/// </summary>
public class UpdaterStateText : MonoBehaviour
{
	public UpdaterManager manager;

	public TMP_Text text;

	private void Awake()
	{
		// The anonymous delegate accepts whatever the state callback passes and ignores it.
		manager.updateStateCallback.AddListener(delegate
		{
			UpdateTranslations();
		});
		manager.updateDownloadDataCallback.AddListener(UpdateTranslations);
		manager.gameChangedCallback.AddListener(UpdateTranslations);
	}

	private void Start()
	{
		// Start fills the text even if no callback fires first.
		UpdateTranslations();
	}

	public void UpdateTranslations()
	{
		if (KolossusVersionManager.launcherDisabled)
		{
			text.text = Localization.getUpdaterManager("deprecated");
			return;
		}
		// All values are built up front, even for states that do not use them.
		string cur = manager.currentVersion.niceNumber();
		string lat = manager.onlineVersion.niceNumber();
		string percent = Mathf.Round(manager.downloadPercentage) + "%";
		switch (manager.state)
		{
		case UpdaterManager.State.NoConnexion:
			text.text = Localization.getUpdaterManager("noConnexion");
			break;
		case UpdaterManager.State.Connecting:
			text.text = Localization.getUpdaterManager("connecting");
			break;
		case UpdaterManager.State.Unavailable:
			text.text = Localization.getUpdaterManager(manager.anyPlatformAvailable ? "unavailable" : "unavailableAll");
			break;
		case UpdaterManager.State.UnavPerms:
			text.text = Localization.getUpdaterManager("unavPerms");
			break;
		case UpdaterManager.State.Uninstalled:
			text.text = Localization.getUpdaterManager("uninstalled");
			break;
		case UpdaterManager.State.Updated:
			text.text = Localization.getUpdaterManager("updated") + " " + cur;
			break;
		case UpdaterManager.State.Obsolete:
			// In patch mode a note is added after the version pair.
			text.text = Localization.getUpdaterManager("obsolete") + "\n" + Localization.getUpdaterManager("obsoleteCurLat").Replace("{cur}", cur).Replace("{lat}", lat) + (manager.patchMode ? (" (" + Localization.getUpdaterManager("obsoletePatchAv") + ")") : "");
			break;
		case UpdaterManager.State.Downloading:
		{
			// In patch mode the total is the current patch's size, patchSize at patchId; otherwise
			// it is the full download size.
			long size = manager.patchMode ? manager.patchSize[manager.patchId] : manager.downloadSize;
			// Example: 429496730 bytes of a 1073741824-byte download reads as 409.6 / 1024 MB,
			// followed by the time left.
			text.text = Localization.getUpdaterManager("downloading") + " " + lat + (manager.patchMode ? (" (" + Localization.getUpdaterManager("obsoletePatch") + ")") : "") + "\n" + percent + " - " + MBytes(manager.downloadBytes) + " / " + MBytes(size) + " MB - " + manager.timeRemaining.ToHMSString();
			break;
		}
		case UpdaterManager.State.Installing:
			text.text = Localization.getUpdaterManager("installing").Replace("{lat}", lat) + "\n" + percent;
			break;
		case UpdaterManager.State.Downloaded:
			text.text = Localization.getUpdaterManager("installed");
			break;
		case UpdaterManager.State.Beta:
			text.text = Localization.getUpdaterManager("beta").Replace("{cur}", cur).Replace("{lat}", lat);
			break;
		case UpdaterManager.State.Error:
			text.text = Localization.getUpdaterManager("error") + "\n" + manager.errorCode;
			break;
		}
	}

	private static float MBytes(long bytes)
	{
		// 1048576 bytes make one MB here, so 5767168 bytes give 5.5.
		return Round.RoundToDecimals(bytes / 1048576f, 1);
	}
}
