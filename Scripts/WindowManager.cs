using System.Collections.Generic;
using UnityEngine;

public static class WindowManager
{
	private static readonly List<UpdaterManager> managers = new List<UpdaterManager>();

	/// <summary>
	/// The Settings row closeAfterPlay; 1 in PlayerPrefs means on.
	/// </summary>
	public static bool closeAfterPlay
	{
		get
		{
			return PlayerPrefs.GetInt("closeAfterPlay", 0) == 1;
		}
	}

	public static void RegisterManager(UpdaterManager manager)
	{
		// Managers of a scene built before this one are destroyed by now.
		managers.RemoveAll((UpdaterManager m) => m == null);
		managers.Add(manager);
	}

	public static void CallRefresh()
	{
		KolossusVersionManager.instance.Refresh();
		foreach (UpdaterManager manager in managers)
		{
			manager.Refresh();
		}
	}

	public static bool CheckCanClose()
	{
		return managers.TrueForAll((UpdaterManager m) => m.canClose == 0);
	}

	public static void Close()
	{
		Application.Quit();
	}
}
