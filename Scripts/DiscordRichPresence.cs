/*
 * Each registered UpdaterManager gets one closure that turns its state into Discord details and
 * state text. The closure is wired to the manager's state, download-data and play-state callbacks.
 * It is also kept in updates, so that UpdateTranslations can run it again after a language change.
 * The play flag lives inside the closure and is set only by playStateChangedCallback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Shares what the launcher is doing as a Discord activity.
/// </summary>
public class DiscordRichPresence : MonoBehaviour
{
	public static DiscordRichPresence instance;

	private readonly List<UnityAction> updates = new List<UnityAction>();

	/// <summary>
	/// This starts as null, so the first activity, even an empty one, is always passed on.
	/// </summary>
	private string lastActivity;

	private void Awake()
	{
		instance = this;
	}

	public void RegisterManager(UpdaterManager manager)
	{
		// A manager counts as not playing until its callback says otherwise.
		bool playing = false;
		UnityAction update = delegate
		{
			SetActivity(manager, playing);
		};
		// The anonymous delegate accepts whatever the callback passes and ignores it.
		manager.updateStateCallback.AddListener(delegate
		{
			update();
		});
		manager.updateDownloadDataCallback.AddListener(update);
		manager.playStateChangedCallback.AddListener(delegate(bool p)
		{
			playing = p;
			update();
		});
		updates.Add(update);
	}

	public void UpdateTranslations()
	{
		foreach (UnityAction update in updates)
		{
			update();
		}
	}

	private void SetActivity(UpdaterManager manager, bool playing)
	{
		string details = "";
		string state = "";
		// Download or install progress takes precedence over playing; in any other case details
		// stays empty.
		if (manager.state == UpdaterManager.State.Downloading || manager.state == UpdaterManager.State.Installing)
		{
			details = Localization.getDiscordRichPresence((manager.state == UpdaterManager.State.Downloading) ? "game_downloading" : "game_installing").Replace("{game}", manager.gameNameLong);
			state = Localization.getDiscordRichPresence("state_percCompleted").Replace("{perc}", Mathf.Round(manager.downloadPercentage) + "%");
		}
		else if (playing)
		{
			details = Localization.getDiscordRichPresence("game_playing").Replace("{game}", manager.gameNameLong);
		}
		// The download data changes every frame; only a new activity is handed on.
		if (details + "\n" + state == lastActivity)
		{
			return;
		}
		lastActivity = details + "\n" + state;
		// Empty details means there is nothing to show, so the activity is cleared.
		if (details == "")
		{
			DiscordClient.ClearActivity();
		}
		else
		{
			DiscordClient.SetActivity(details, state);
		}
	}
}
