// Stands in for the Discord client, a host that is not here: each activity is logged and the last one kept.
using UnityEngine;

public static class DiscordClient
{
	public static string details;
	public static string state;

	public static void SetActivity(string details, string state)
	{
		DiscordClient.details = details;
		DiscordClient.state = state;
		Debug.Log("Discord activity: " + details + " | " + state);
	}

	public static void ClearActivity()
	{
		details = null;
		state = null;
		Debug.Log("Discord activity cleared");
	}
}
