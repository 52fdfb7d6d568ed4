/*
 * Decides whether the running build is current, outdated or no longer supported by comparing
 * Application.version with version data fetched online. A coroutine first fetches a mode flag;
 * unless basic mode is on, it then downloads a JSON version list, and on an HTTP or network error,
 * or when no matching game and platform entry exists, it switches to a spreadsheet read as CSV.
 * Either path fills onlineVersion, earliestSupportedVersion, unsupportedVersions and updateURL,
 * sends a HEAD request to the update URL for its size, then calls SetStateWithOnlineData to pick
 * the State. Every assignment to state fires updateStateCallback, and Update keeps the progress
 * value and the Connecting/NoConnexion states in line with the connection flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

public class KolossusVersionManager : MonoBehaviour
{
	/// <summary>
	/// Serializable so listeners can be wired in the inspector; each call carries the newly
	/// assigned State.
	/// </summary>
	[Serializable]
	public class StateEvent : UnityEvent<State>
	{
	}

	public enum State
	{
		NoConnexion = 0,
		Connecting = 1,
		Updated = 2,
		Obsolete = 3,
		Error = 4,
		Unsupported = 5
	}

	/// <summary>
	/// Assigned in Awake, so the most recently awakened instance is the one referenced.
	/// </summary>
	public static KolossusVersionManager instance;

	public State _state = State.Connecting;

	public StateEvent updateStateCallback = new StateEvent();

	/// <summary>
	/// Replaced in Awake by Application.version parsed through Version.CreateFromFullNumber.
	/// </summary>
	public Version currentVersion = new Version(0);

	public Version onlineVersion = new Version(0);

	public Version earliestSupportedVersion = new Version(0);

	public List<Version> unsupportedVersions = new List<Version>();

	public bool isConnected = true;

	/// <summary>
	/// Set when the running version appears in the unsupVer list with a "!" prefix; that also
	/// blanks updateURL, so no update link is offered.
	/// </summary>
	public bool verDis;

	/// <summary>
	/// Static, and set to true in both Unsupported outcomes of SetStateWithOnlineData.
	/// </summary>
	public static bool launcherDisabled;

	public bool checkDone;

	public bool dataDownloaded;

	public bool checking;

	/// <summary>
	/// -1 means undetermined, 0 means use the main server, 1 means go straight to the fallback, and
	/// -2 means the mode check failed. Initialize turns -2 back into -1 so a failed check is
	/// retried, but 1 stays for the life of the process.
	/// </summary>
	public static sbyte basicMode = -1;

	public UnityEvent updateDownloadDataCallback;

	public string errorCode;

	public string updateURL;

	public int downloadSize;

	/// <summary>
	/// The setter fires updateStateCallback on every assignment, even when the value does not
	/// change.
	/// </summary>
	public State state
	{
		get
		{
			return _state;
		}
		set
		{
			_state = value;
			updateStateCallback.Invoke(value);
		}
	}

	private string versionControl
	{
		get
		{
			string platform = "LINUX";
			return "https://api.updates.example/public/kolossus?platform=" + platform + "&game=Kolossus";
		}
	}

	private string modeControl
	{
		get
		{
			return Online.GoogleDrive.GetDownloadLink(Decrypt.Destlit("?~Sd.}]CAc7C\u0019Qmajcn[i~\\(kxMZM\u0014qLr"));
		}
	}

	public SelfUpdaterUI UI
	{
		get
		{
			return PopupsManager.SelfUpdater;
		}
	}

	/// <summary>
	/// The value is stored on the updater UI and not on this component, so it follows whatever
	/// PopupsManager.SelfUpdater returns.
	/// </summary>
	public float downloadPercentage
	{
		get
		{
			return UI.downloadPercentage;
		}
		set
		{
			UI.downloadPercentage = value;
			if (!canClose)
			{
				updateDownloadDataCallback.Invoke();
			}
		}
	}

	public bool canClose
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Bytes to megabytes with one decimal: 1,600,000 bytes gives 16,000,000 / 1,048,576 = 15.26,
	/// which rounds to 15, then divided by 10 gives 1.5.
	/// </summary>
	public float totalMBytes
	{
		get
		{
			return Mathf.Round(downloadSize * 10f / 1024f / 1024f) / 10f;
		}
	}

	/// <summary>
	/// First asks the mode endpoint whether to use basic mode, then, if not, downloads and parses
	/// the JSON version list. It hands over to fallbackGetOnlineVersionData on an HTTP or network
	/// error or when the data lacks a usable entry.
	/// </summary>
	private IEnumerator getOnlineVersionData()
	{
		if (basicMode == 1)
		{
			StartCoroutine(fallbackGetOnlineVersionData());
			yield break;
		}
		downloadPercentage = 0f;
		using UnityWebRequest modeControlReq = new UnityWebRequest(modeControl);
		modeControlReq.downloadHandler = new DownloadHandlerBuffer();
		modeControlReq.SendWebRequest();
		while (!modeControlReq.isDone)
		{
			yield return null;
		}
		// A response code of 0 means no response was received at all, which is treated as being
		// offline and not as a server error.
		if (modeControlReq.responseCode == 0)
		{
			isConnected = false;
			dataDownloaded = false;
			Debug.LogError("Error on checking mode: HTTP 0/Assuming no connexion");
			state = State.NoConnexion;
			checking = false;
			basicMode = -2;
			yield break;
		}
		if (modeControlReq.isHttpError)
		{
			isConnected = false;
			dataDownloaded = false;
			errorCode = "HTTP " + modeControlReq.responseCode + "/" + (HttpStatusCode)modeControlReq.responseCode;
			Debug.LogWarning("Error on checking mode: " + errorCode);
			state = State.Error;
			checking = false;
			basicMode = -2;
			yield break;
		}
		if (modeControlReq.isNetworkError)
		{
			isConnected = false;
			dataDownloaded = false;
			errorCode = modeControlReq.error;
			Debug.LogWarning("Error on checking mode: " + errorCode);
			state = State.Error;
			checking = false;
			basicMode = -2;
			yield break;
		}
		string mode = modeControlReq.downloadHandler.text.Trim();
		// Any non-empty reply whose first character is not '0' turns on basic mode. "0" or an
		// empty reply carries on to the main server.
		if (mode.Length >= 1 && mode[0] != '0')
		{
			basicMode = 1;
			WindowManager.CallRefresh();
			yield break;
		}
		basicMode = 0;
		// While checking is true, Refresh does nothing, so a second check cannot start over this
		// one.
		checking = true;
		using UnityWebRequest req = new UnityWebRequest(versionControl);
		req.downloadHandler = new DownloadHandlerBuffer();
		req.SendWebRequest();
		while (!req.isDone)
		{
			downloadPercentage = req.downloadProgress * 100f;
			yield return null;
		}
		downloadPercentage = 100f;
		string gameName = "Kolossus";
		if (req.responseCode == 0)
		{
			isConnected = false;
			dataDownloaded = false;
			Debug.LogError("Error on downloading data from main server (Kolossus) HTTP 0/Assuming no connexion");
			state = State.NoConnexion;
			checking = false;
		}
		else if (req.isHttpError)
		{
			errorCode = "HTTP " + req.responseCode + "/" + (HttpStatusCode)req.responseCode;
			Debug.LogWarning("Error on downloading data from main server (" + gameName + ") " + errorCode + "\nUsing fallback server");
			StartCoroutine(fallbackGetOnlineVersionData());
		}
		else if (req.isNetworkError)
		{
			errorCode = req.error;
			Debug.LogWarning("Error on downloading data (" + gameName + ") " + errorCode + "\nUsing fallback server");
			StartCoroutine(fallbackGetOnlineVersionData());
		}
		else
		{
			string platform = "LINUX";
			JSONNode fileContent = JSON.Parse(req.downloadHandler.text);
			bool invalidFile = false;
			JSONNode gameData = null;
			JSONNode platformData = null;
			// Placeholders that stay in place unless a matching platform entry overwrites them.
			onlineVersion = new Version(9999, 9999, 9999, 9999);
			earliestSupportedVersion = new Version(9999, 9999, 9999, 9999);
			if (fileContent.AsArray.Count == 0)
			{
				invalidFile = true;
			}
			// A malformed entry only sets invalidFile and scanning goes on, so a later valid entry
			// can still match; invalidFile changes nothing but the log message below.
			foreach (JSONNode gameInfo in fileContent.AsArray)
			{
				if (!gameInfo.HasKey("game") || !gameInfo.HasKey("access") || !gameInfo.HasKey("Versions"))
				{
					invalidFile = true;
					continue;
				}
				if (gameInfo["Versions"].AsArray.Count == 0)
				{
					invalidFile = true;
					continue;
				}
				if (gameInfo["game"].Value != gameName || gameInfo["access"].Value != "PUBLIC")
				{
					continue;
				}
				gameData = gameInfo;
				// Each matching platform entry overwrites the previous one, so if several match,
				// the last one wins.
				foreach (JSONNode versionInfo in gameInfo["Versions"].AsArray)
				{
					if (!versionInfo.HasKey("platform") || !versionInfo.HasKey("curVerNum") || !versionInfo.HasKey("earSupVerNum") || !versionInfo.HasKey("unsupVer") || !versionInfo.HasKey("URL"))
					{
						invalidFile = true;
						continue;
					}
					if (versionInfo["platform"].Value != platform)
					{
						continue;
					}
					platformData = versionInfo;
					onlineVersion = Version.CreateFromFullNumber(versionInfo["curVerNum"].Value.Trim());
					earliestSupportedVersion = Version.CreateFromFullNumber(versionInfo["earSupVerNum"].Value.Trim());
					unsupportedVersions.Clear();
					verDis = false;
					// Semicolon-separated version numbers, where "!" marks a version that also
					// gets no update link. With "1.2.0;!1.3.0" and a current version of 1.3.0,
					// both versions are listed and verDis becomes true.
					foreach (string entry in versionInfo["unsupVer"].Value.Trim().Split(';'))
					{
						if (!string.IsNullOrWhiteSpace(entry))
						{
							Version version = Version.CreateFromFullNumber(entry.StartsWith("!") ? entry.Substring(1) : entry);
							if (!unsupportedVersions.Contains(version))
							{
								unsupportedVersions.Add(version);
							}
							if (version == currentVersion && entry.StartsWith("!"))
							{
								verDis = true;
							}
						}
					}
					if (verDis)
					{
						updateURL = "";
					}
					else
					{
						updateURL = versionInfo["URL"].Value.Trim();
					}
				}
			}
			// A game entry without an entry for this platform counts as not found and also goes to
			// the backup source.
			if (gameData == null || platformData == null)
			{
				if (invalidFile)
				{
					Debug.LogWarning("The Kolossus data downloaded from the main server is invalid. Using backup server");
				}
				else
				{
					Debug.LogWarning("Kolossus build not found on the data downloaded from main server. Using backup server");
				}
				StartCoroutine(fallbackGetOnlineVersionData());
			}
			else
			{
				// An empty URL and the literal "cl.fr" skip the size probe and leave downloadSize
				// at 0.
				if (!string.IsNullOrEmpty(updateURL) && updateURL != "cl.fr")
				{
					using UnityWebRequest sizeReq = new UnityWebRequest(updateURL);
					// HEAD returns only the headers, so Content-Length gives the download size
					// without fetching the file.
					sizeReq.method = "HEAD";
					sizeReq.SendWebRequest();
					yield return new WaitUntil(() => sizeReq.isDone);
					if (sizeReq.isHttpError)
					{
						Debug.LogError(gameName + " size request error: HTTP " + sizeReq.responseCode + "/" + (HttpStatusCode)sizeReq.responseCode + " (on url: " + updateURL + ")");
						updateURL = "";
						downloadSize = 0;
					}
					else if (sizeReq.isNetworkError)
					{
						Debug.LogError(gameName + " size request error: " + sizeReq.error + " (on url: " + updateURL + ")");
						updateURL = "";
						downloadSize = 0;
					}
					else
					{
						// If the header is missing or not a number, TryParse sets downloadSize to
						// 0.
						int.TryParse(sizeReq.GetResponseHeader("Content-Length"), out downloadSize);
					}
				}
				else
				{
					downloadSize = 0;
				}
				isConnected = true;
				dataDownloaded = true;
				checkDone = true;
				checking = false;
				SetStateWithOnlineData(true);
				Debug.Log("### Kolossus data from main server");
			}
		}
	}

	/// <summary>
	/// Backup source: a spreadsheet read as CSV, with one column per game and keys suffixed with
	/// ".lin" for this platform. It fills the same fields as the main path, and any failure here
	/// ends in the NoConnexion or Error state with no further fallback.
	/// </summary>
	private IEnumerator fallbackGetOnlineVersionData()
	{
		downloadPercentage = 0f;
		checking = true;
		using UnityWebRequest req = new UnityWebRequest(Online.GoogleDrive.GetSheetDownloadLink(Decrypt.Dealstca("2AOtI906Toe393N-9Oy4UUtNhxJO4L328p0y9yQm7mqd", -11).Trim(), "0"));
		req.downloadHandler = new DownloadHandlerBuffer();
		req.SendWebRequest();
		while (!req.isDone)
		{
			downloadPercentage = req.downloadProgress * 100f;
			yield return null;
		}
		if (req.responseCode == 0)
		{
			isConnected = false;
			dataDownloaded = false;
			Debug.LogError("Error on downloading data (Kolossus) HTTP 0/Assuming no connexion");
			state = State.NoConnexion;
			checking = false;
		}
		else if (req.isHttpError)
		{
			isConnected = false;
			dataDownloaded = false;
			errorCode = "HTTP " + req.responseCode + "/" + (HttpStatusCode)req.responseCode;
			Debug.LogError("Error on downloading data (Kolossus) " + errorCode);
			state = State.Error;
			checking = false;
		}
		else if (req.isNetworkError)
		{
			isConnected = false;
			dataDownloaded = false;
			errorCode = req.error;
			Debug.LogError("Error on downloading data (Kolossus) " + errorCode);
			state = State.Error;
			checking = false;
		}
		else
		{
			string platform = ".lin";
			downloadPercentage = 100f;
			CSVReader reader = CSVReader.New(req.downloadHandler.text);
			string gameName = "Kolossus";
			if (!reader.GetColumns().Contains(gameName))
			{
				errorCode = "Can't find correct data";
				state = State.Error;
				checking = false;
				downloadPercentage = 0f;
				yield break;
			}
			// The cell may use commas, so trailing commas are trimmed and the inner ones become
			// dots: "1,2,3," becomes "1.2.3".
			onlineVersion = Version.CreateFromFullNumber(reader.SafeParse("curVerNum" + platform, gameName, "9999.9999.9999.9999").Trim().Trim(',')
				.Replace(",", "."));
			earliestSupportedVersion = Version.CreateFromFullNumber(reader.SafeParse("earSupVerNum" + platform, gameName, "9999.9999.9999.9999").Trim().Trim(',')
				.Replace(",", "."));
			unsupportedVersions.Clear();
			verDis = false;
			foreach (string entry in reader.SafeParse("unsupVer" + platform, gameName, currentVersion.fullNumber).Trim().Split(';'))
			{
				if (!string.IsNullOrEmpty(entry))
				{
					Version version = Version.CreateFromFullNumber(entry.StartsWith("!") ? entry.Substring(1) : entry);
					if (!unsupportedVersions.Contains(version))
					{
						unsupportedVersions.Add(version);
					}
					if (version == currentVersion && entry.StartsWith("!"))
					{
						verDis = true;
					}
				}
			}
			updateURL = reader.SafeParse("URL" + platform, gameName, "").Trim().Trim(',');
			if (verDis)
			{
				updateURL = "";
			}
			if (!string.IsNullOrEmpty(updateURL) && updateURL != "cl.fr")
			{
				using UnityWebRequest sizeReq = new UnityWebRequest(updateURL);
				sizeReq.method = "HEAD";
				sizeReq.SendWebRequest();
				yield return new WaitUntil(() => sizeReq.isDone);
				if (sizeReq.isHttpError)
				{
					Debug.LogError(gameName + " size request error: HTTP " + sizeReq.responseCode + "/" + (HttpStatusCode)sizeReq.responseCode + " (on url: " + updateURL + ")");
					updateURL = "";
					downloadSize = 0;
				}
				else if (sizeReq.isNetworkError)
				{
					Debug.LogError(gameName + " size request error: " + sizeReq.error + " (on url: " + updateURL + ")");
					updateURL = "";
					downloadSize = 0;
				}
				else
				{
					int.TryParse(sizeReq.GetResponseHeader("Content-Length"), out downloadSize);
				}
			}
			else
			{
				downloadSize = 0;
			}
			isConnected = true;
			dataDownloaded = true;
			checkDone = true;
			SetStateWithOnlineData(true);
		}
		// Cleared on every path that reaches here, so Refresh can start a new check afterwards.
		checking = false;
		Debug.Log("### Kolossus data from fallback server");
	}

	/// <summary>
	/// With no update link it reruns the whole check and re-derives the state; otherwise it opens
	/// the link in the browser for a manual download.
	/// </summary>
	private void DownloadUpdate()
	{
		if (updateURL.Trim() == "")
		{
			Debug.Log("Trying to download an update for the Kolossus Launcher: updateURL is empty");
			Initialize();
			SetStateWithOnlineData();
			return;
		}
		Debug.Log("Opening URL for manual download (platform doesn't support automatic downloads): " + updateURL);
		Application.OpenURL(updateURL);
	}

	private void Awake()
	{
		instance = this;
		currentVersion = Version.CreateFromFullNumber(Application.version);
	}

	private void Start()
	{
		if (!checkDone)
		{
			Initialize();
		}
		// Deletes a file whose path was saved under "SetupDelete". The key is removed only after a
		// successful delete, so a failed delete is tried again at the next start.
		if (PlayerPrefs.HasKey("SetupDelete"))
		{
			try
			{
				File.Delete(PlayerPrefs.GetString("SetupDelete"));
				PlayerPrefs.DeleteKey("SetupDelete");
			}
			catch (Exception ex)
			{
				Debug.Log("Couldn't delete an installer previously created: " + PlayerPrefs.GetString("SetupDelete") + "\n" + ex.Message);
			}
		}
	}

	/// <summary>
	/// StopAllCoroutines cancels any check still running, including a fallback it started, before a
	/// fresh one begins. The flags are reset so Update sees Connecting until new data arrives.
	/// </summary>
	public void Initialize()
	{
		StopAllCoroutines();
		if (basicMode == -2)
		{
			basicMode = -1;
		}
		checkDone = dataDownloaded = false;
		isConnected = true;
		state = State.Connecting;
		StartCoroutine(getOnlineVersionData());
	}

	public void Refresh()
	{
		if (!checking)
		{
			Initialize();
		}
	}

	/// <summary>
	/// Forces the progress to 0 in the waiting and failure states and to 100 when Updated. It then
	/// moves between Connecting and NoConnexion as isConnected changes, and resolves the final
	/// state once dataDownloaded is set.
	/// </summary>
	private void Update()
	{
		if (downloadPercentage != 0f && (state == State.NoConnexion || state == State.Connecting || state == State.Obsolete || state == State.Unsupported))
		{
			downloadPercentage = 0f;
		}
		else if (downloadPercentage != 100f && state == State.Updated)
		{
			downloadPercentage = 100f;
		}
		switch (state)
		{
		case State.NoConnexion:
			if (isConnected)
			{
				if (dataDownloaded)
				{
					SetStateWithOnlineData();
				}
				else
				{
					state = State.Connecting;
				}
			}
			break;
		case State.Connecting:
			if (!isConnected)
			{
				state = State.NoConnexion;
			}
			else if (dataDownloaded)
			{
				SetStateWithOnlineData();
			}
			break;
		}
	}

	/// <summary>
	/// Checks run in order: listed as unsupported, then up to date, then at or above the earliest
	/// supported version. With current 1.2, online 1.5 and earliest 1.0 the result is Obsolete;
	/// with earliest 1.3 it is Unsupported. An onlineVersion of 0 counts as up to date. Only the
	/// Obsolete and below-earliest Unsupported results reach the popup.
	/// </summary>
	public void SetStateWithOnlineData(bool showPopup = false)
	{
		if (unsupportedVersions.Contains(currentVersion))
		{
			launcherDisabled = true;
			foreach (UpdaterManager manager in UnityEngine.Object.FindObjectsOfType<UpdaterManager>())
			{
				manager.Initialize();
			}
			state = State.Unsupported;
			return;
		}
		else if (onlineVersion <= currentVersion || onlineVersion == new Version(0))
		{
			launcherDisabled = false;
			state = State.Updated;
			return;
		}
		else if (earliestSupportedVersion <= currentVersion)
		{
			launcherDisabled = false;
			state = State.Obsolete;
		}
		else
		{
			launcherDisabled = true;
			foreach (UpdaterManager manager in UnityEngine.Object.FindObjectsOfType<UpdaterManager>())
			{
				manager.Initialize();
			}
			state = State.Unsupported;
		}
		if (showPopup)
		{
			UI.Show();
		}
	}

	/// <summary>
	/// Closes the language picker first if it is open, then shows the message as an info dialog.
	/// </summary>
	public void SafePopup(string msg)
	{
		if (PopupsManager.Languages.gameObject.activeSelf)
		{
			PopupsManager.Languages.Cancel();
		}
		PopupsManager.Dialog.Show(DialogPopup.Type.Info, msg);
	}

	public static void UpdateKolossus()
	{
		// French uses the www subdomain; every other language uses the en one.
		Application.OpenURL("http://" + ((Localization.language == "fr") ? "www" : "en") + ".fansite.example/downloads/download.cl");
	}

	/// <summary>
	/// Called by name through Localization.UpdateAllTranslations. Reassigning the state fires
	/// updateStateCallback again, so listeners can redraw their text.
	/// </summary>
	public void UpdateTranslations()
	{
		if (dataDownloaded)
		{
			SetStateWithOnlineData();
		}
	}

	public void UpdateInternet()
	{
		WindowManager.CallRefresh();
	}

	public void StartDownload()
	{
		DownloadUpdate();
	}
}
