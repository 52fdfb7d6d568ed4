using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System;
using System.IO;
using System.Linq;
using System.Net;
using Ionic.Zip;
using SimpleJSON;
using CielaSpike;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using Debug = UnityEngine.Debug;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using System.Runtime.CompilerServices;
using static UnityEngine.Networking.UnityWebRequest;
using System.Diagnostics.Tracing;
using TMPro;

public class UpdaterManager : MonoBehaviour
{
    public enum State
    {
        NoConnexion,
        Connecting,
        Unavailable,
        UnavPerms,
        Uninstalled,
        Updated,
        Obsolete,
        Downloading,
        Installing,
        Downloaded,
        Beta,
        Error
    };
    public State _state = State.Connecting;

    public class StateEvent : UnityEvent<State> { }
    public StateEvent updateStateCallback = new StateEvent();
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
    public UnityEvent gameChangedCallback = new UnityEvent();
    private Game _gameName;

    public Game gameName
    {
        get
        {
            return _gameName;
        }
        set
        {
            if (_gameName != value)
            {
                _gameName = value;
                ReloadDefaultIcons();
                Initialize();
                gameChangedCallback.Invoke();
            }
        }
    }
    public string gameNameLong
    {
        get
        {
            return gameName.ToString();
        }
    }
    public void SwitchTo(string newGameName)
    {
        if (canClose != 0) return;
        Game g = Game.Nothing;
        if(!Enum.TryParse(newGameName, out g))
        {
            Debug.LogError("Trying to set a wrong game as parameter");
        } else
        {
            gameName = g;
        }
        UpdateTranslations();
    }
    public int canClose
    {
        get
        {
            if (state == State.Downloading)
                return 1;
            if (state == State.Installing)
                return 2;
            return 0;
        }
    }

    public bool checkDone = false;
    public bool dataDownloaded = false;
    public bool downloadingSetup = false;
    public bool installationLaunched = false;
    public bool isConnected = true;


    public bool gameInstalled
    {
        get
        {
            return Directory.Exists(gamePath) && Directory.Exists(saLoc);
        }
    }
    private bool wasPlaying = false;
    public class BoolEvent : UnityEvent<bool> { }
    public BoolEvent playStateChangedCallback = new BoolEvent();
    public bool isPlaying
    {
        get
        {
            bool result = false;

            string proc = gameName.ToString();
#if UNITY_STANDALONE_WIN
            proc += ".exe";
#else
            proc += ".x86_64";
#endif

            try
            {
                foreach (var runningGame in Process.GetProcessesByName(proc))
                    using (runningGame)
                        if (runningGame.MainModule.FileName.Replace("\\", "/") == exePath.Replace("\\", "/"))
                            result = true;
            }
            catch
            {
                result = false;
            }

            if (result != wasPlaying)
            {
                wasPlaying = result;
                playStateChangedCallback.Invoke(result);
            }
            return result;
        }
    }

    public string gamePath
    {
        get
        {
            return Directory.GetParent(Application.dataPath).FullName + "/app/" + gameNameLong;
        }
    }

    public string exePath
    {
        get
        {
            return gamePath + "/" + gameName.ToString() + ".x86_64";
        }
    }

    public string saLoc
    {
        get
        {
            return gamePath + "/" + gameName.ToString() + Decrypt.Destlit("QO{a}1lxdl$hGr>BwiOzx5");
        }
    }

    private static DriveInfo _gameDrive = null;
    public static DriveInfo gameDrive
    {
        get
        {
            if (_gameDrive == null)
            {
                DirectoryInfo curDir = new DirectoryInfo(Application.dataPath);
                string dir = curDir.Root.FullName;
                if (!dir.StartsWith("\\") && !dir.StartsWith("/")) // if it's a valid absolute root path, will NOT be true for network paths
                {
                    _gameDrive = new DriveInfo(dir);
                }
                else
                {
                    while (_gameDrive == null && !string.IsNullOrEmpty(curDir.FullName) && curDir.FullName != @"\" && curDir.FullName != "/")
                    {
                        foreach (DriveInfo found in DriveInfo.GetDrives())
                        {
                            if (found.RootDirectory.FullName == curDir.FullName)
                                _gameDrive = found;
                        }
                        curDir = curDir.Parent;
                    }

                    if (_gameDrive == null) // Start drive.
                        foreach (DriveInfo found in DriveInfo.GetDrives())
                            if (found.RootDirectory.FullName == curDir.FullName)
                                _gameDrive = found;
                }
            }
            return _gameDrive;
        }
    }

    public long freeSpace
    {
        get
        {
            return gameDrive.AvailableFreeSpace;
        }
    }

    public string zipPath
    {
        get
        {
            return gamePath + ".zip";
        }
    }
    public const string fallbackVersionControl = "2AOtI906Toe393N-9Oy4UUtNhxJO4L328p0y9yQm7mqd";
    private string versionControl
    {
        get
        {
            string platform = "LINUX";
            return "https://api.launcher.example/public/kolossus?platform=" + platform + "&game=" + gameName.ToString();
        }
    }

    public Version currentVersion = new Version(0);
    public Version onlineVersion = new Version(0);
    public (Version, bool)[] patchFromVersion = new (Version, bool)[0];
    private string updateURL = "";
    private string[] patchURL = new string[0];
    public int patchId = -1;
    private Dictionary<string, long> downloadSizeCache = new Dictionary<string, long>();
    public bool anyPlatformAvailable = true;

    public float downloadPercentage
    {
        get
        {
            return progressBar.fillAmount * 100;
        }
        set
        {
            progressBar.fillAmount = value / 100;
            updateDownloadDataCallback.Invoke();
        }
    }

    private string pass = "";
    private float refreshCountdown = 5;

    private string onlineVersionIconPath;
    private string onlineVersionLogoPath;
    public bool patchMode;
    public UnityEvent updateDownloadDataCallback;
    private float downloadPercentage_threadSafe = 0;
    public UnityWebRequest downloadUWR;
    public long downloadBytes;
    public long downloadSize;
    public long[] patchSize;
    public DateTime downloadStart;
    public TimeSpan timeRemaining;
    public DateTime installStart;
    public string latTrailerID = "";
    public string trailerListID = "";
    public string errorCode;
    protected CielaSpike.Task task;

    public GameTabController gameSwitchTabs;
    public Image progressBar;
    public Button refreshButton;
    public Button playButton;
    public OptionsCarrousel optionsCarrousel;
    private TMP_Text refreshText, playText;
    public Image loadIcon;
    public Image titleImage;
    public Image iconImage;
    public TrailerButton trailerButton;
    public TMP_Text gameDescription;
    public Sprite latTrailerPic = null;

    void Awake()
    {
        List<string> names = new List<string>(Enum.GetNames(typeof(Game)));
        names.RemoveAt(0); // remove Nothing from the list
        if (names.Count >= 1)
        {
            gameName = Game.IFSCL;
        }
        else
        {
            Debug.LogError("No game is available");
            DestroyImmediate(this);
            return;
        }
        gameSwitchTabs.Setup(names, delegate (string s)
        {
            if (this != null)
                SwitchTo(s);
        });
        ReloadDefaultIcons();
    }
    private void ReloadDefaultIcons(int notEverything = 0)
    {
        if (notEverything != 1)
            titleImage.sprite = Resources.Load("title" + gameName.ToString(), typeof(Sprite)) as Sprite;
        if (notEverything != 2)
            iconImage.sprite = Resources.Load("icon" + gameName.ToString(), typeof(Sprite)) as Sprite;
    }
    private void OnDestroy()
    {
        titleImage.gameObject.SetActive(false);
        playButton.gameObject.SetActive(false);
        optionsCarrousel.gameObject.SetActive(false);
        refreshButton.gameObject.SetActive(false);
        loadIcon.gameObject.SetActive(false);
        gameDescription.gameObject.SetActive(false);
        downloadPercentage = 0;
    }

    void Start()
    {
        if (!checkDone)
        {
            Initialize();
        }
        refreshText = refreshButton.GetComponentInChildren<TMP_Text>();
        playText = playButton.GetComponentInChildren<TMP_Text>();
        UpdateTranslations();
        refreshButton.gameObject.SetActive(false);

        updateStateCallback.AddListener(delegate (State s) { RefreshButtons(); });
        
        WindowManager.RegisterManager(this);
        if (DiscordRichPresence.instance != null)
            DiscordRichPresence.instance.RegisterManager(this);
    }

    public void Initialize()
    {
        StopAllCoroutines();
        if (downloadUWR != null) downloadUWR.Abort();
        checkDone = dataDownloaded = downloadingSetup = installationLaunched = false;
        isConnected = true;
        downloadPercentage = 0;
        state = State.Connecting;
        updateURL = latTrailerID = trailerListID = "";
        latTrailerPic = null;
        trailerButton.Reload();
        pass = "";
        LAPIPath = "";
        refreshCountdown = 5;
        refreshButton.gameObject.SetActive(false);
        loadIcon.gameObject.SetActive(false);
        onlineVersionIconPath = onlineVersionLogoPath = "";
        patchFromVersion = new (Version, bool)[0];
        patchURL = new string[0];
        patchMode = false;
        patchId = -1;
        if (!KolossusVersionManager.launcherDisabled)
        {
            StartCoroutine(getOnlineVersionData());
            if (gameInstalled)
            {
                StartCoroutine(getVersion());
                StartCoroutine(updateIcon());
            }
            else
            {
                ReloadDefaultIcons();
            }
        }

        try { if (File.Exists(zipPath)) File.Delete(zipPath); } catch (IOException e) { Debug.LogError(e.Message); }
        try { if (Directory.Exists(gamePath + "_old")) Directory.Delete(gamePath + "_old", true); } catch (IOException e) { Debug.LogError(e.Message); }
    }

    public void UpdateTranslations()
    {
        refreshText.text = Localization.getUpdaterManager("refresh");
        playText.text = Localization.getUpdaterManager("play");
        gameDescription.text = Regex.Replace(Localization.getGeneric(gameName.ToString() + "_uninst_descr"), "Changelog", "<u><link=\"changelog_" + gameName.ToString() + "\">Changelog</link></u>");
        optionsCarrousel.UpdateTranslations();
    }

    public void Refresh()
    {
        if (canClose == 0)
            Initialize();
    }

    public void UpdateInternet()
    {
        WindowManager.CallRefresh();
    }

    // Update is called once per frame
    void Update()
    {
        if (Keyboard.current.f3Key.wasPressedThisFrame && !PopupsManager.AnyPopupOpen())
        {
            if (canClose == 0)
            {
                int i = (int)gameName;
                if (Keyboard.current.leftShiftKey.isPressed || Keyboard.current.rightShiftKey.isPressed)
                {
                    i--;
                    if (i <= 0)
                    {
                        i = Enum.GetNames(typeof(Game)).Length - 1;
                    }
                }
                else
                {
                    i++;
                    if (i >= Enum.GetNames(typeof(Game)).Length)
                    {
                        i = 1;
                    }
                }
                SwitchTo(((Game)i).ToString());
                gameSwitchTabs.RefreshButtonsAppearence(((Game)i).ToString());
            }
        }
        if (wasPlaying)
        {
            if (DateTime.Now.Subtract(lastPlayingCheck).TotalSeconds > 5)
            {
                lastPlayingCheck = DateTime.Now;
                _ = isPlaying;
            }
        }
        if (KolossusVersionManager.launcherDisabled)
        {
            if (checkDone)
            {
                Initialize();
                optionsCarrousel.SwitchInstall(false);
                optionsCarrousel.SwitchUpdate(false);
                optionsCarrousel.SwitchRepair(false);
                optionsCarrousel.SwitchUninstall(gameInstalled);
                playButton.gameObject.SetActive(gameInstalled);
                gameDescription.gameObject.SetActive(!gameInstalled);
            }
            return;
        }
        if (downloadPercentage_threadSafe > 0)
        {
            downloadPercentage = downloadPercentage_threadSafe;
            downloadPercentage_threadSafe = 0;
        }
        if (downloadPercentage != 0 && (state == State.NoConnexion || state == State.Uninstalled || state == State.Unavailable || state == State.Obsolete || state == State.Error))
            downloadPercentage = 0;
        if (downloadPercentage != 100 && (state == State.Updated || state == State.Downloaded || state == State.Beta))
            downloadPercentage = 100;

        switch (state)
        {
            case State.NoConnexion:
                if (isConnected)
                {
                    if (!dataDownloaded)
                    {
                        state = State.Connecting;
                    }
                    else
                    {
                        SetStateWithOnlineData();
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
            case State.Uninstalled:
                if (string.IsNullOrEmpty(updateURL) && isConnected)
                    state = State.Unavailable;
                break;
            case State.Unavailable:
                if (gameInstalled)
                    SetStateWithOnlineData();
                break;
            case State.Downloading:
                if (!downloadingSetup)
                {
                    DownloadUpdate();
                }
                break;
            case State.Installing:
                if (!installationLaunched)
                {
                    Debug.Log("Requesting installation startup");
                    installationLaunched = true;
                    this.StartCoroutineAsync(Install(), out task);
                }
                break;
        }
        if (state == State.NoConnexion)
        {
            if (!refreshButton.gameObject.activeSelf)
            {
                if (refreshCountdown < 0)
                {
                    refreshButton.gameObject.SetActive(true);
                    refreshCountdown = 5;
                }
                else
                {
                    refreshButton.gameObject.SetActive(false);
                    refreshCountdown -= Time.deltaTime;
                }
            }
        }
        else if (state == State.Error)
        {
            refreshButton.gameObject.SetActive(true);
        }
        else if (refreshButton.gameObject.activeSelf)
        {
            refreshButton.gameObject.SetActive(false);
            refreshCountdown = 5;
        }
        loadIcon.gameObject.SetActive(state == State.Connecting || state == State.Downloading || state == State.Installing);
    }

    public void SetStateWithOnlineData()
    {
        if ((Version.IsUnavailable(onlineVersion) || updateURL == "") && !gameInstalled)
        {
            state = State.Unavailable;
        }
        else if (!gameInstalled)
        {
            state = State.Uninstalled;
        }
        else
        {
            if (onlineVersion < currentVersion)
            {
                state = State.Beta;
            }
            else if (onlineVersion == currentVersion)
            {
                state = State.Updated;
            }
            else if (onlineVersion > currentVersion)
            {
                CheckPatchAvailability();
                state = State.Obsolete;
            }
        }
        SetDefaultButton();
    }

    public void CheckPatchAvailability()
    {
        if (patchFromVersion.Length > 0)
        {
            int usePatch = -1;
            for (int i = 0; i < patchFromVersion.Length; i++)
            {
                if (!string.IsNullOrEmpty(patchURL[i]))
                {
                    if (patchFromVersion[i].Item1 == currentVersion || (!patchFromVersion[i].Item2 && patchFromVersion[i].Item1 < currentVersion))
                    {
                        if (usePatch == -1 || patchFromVersion[i].Item1 >= patchFromVersion[usePatch].Item1)
                            usePatch = i;
                    }
                }
            }
            patchMode = usePatch != -1;
            patchId = usePatch;
            if(patchMode)
                Debug.Log("Patch mode enabled. Patch from version " + patchFromVersion[usePatch].Item1.Number + (patchFromVersion[usePatch].Item2 ? "" : " or higher") + " from URL " + patchURL[usePatch] + " instead of regular download.");
        }
    }

    public void SetDefaultButton()
    {
        RefreshButtons();
        switch (state)
        {
            case State.Uninstalled:
                optionsCarrousel.Set(OptionsCarrousel.INSTALL);
                break;
            case State.Obsolete:
                optionsCarrousel.Set(OptionsCarrousel.UPDATE);
                break;
            case State.Updated:
            case State.Downloaded:
            case State.Beta:
                optionsCarrousel.Set(OptionsCarrousel.UNINSTALL);
                break;
            case State.Downloading:
            case State.Installing:
                optionsCarrousel.Set(OptionsCarrousel.CANCEL);
                break;
        }
    }
    public void RefreshButtons()
    {
        bool availabilityConditions = !Version.IsUnavailable(onlineVersion) && (patchMode || !string.IsNullOrEmpty(updateURL)) && (!patchMode || !string.IsNullOrEmpty(patchURL[patchId]));
        bool gameInstalled = this.gameInstalled;
        
        optionsCarrousel.SwitchInstall(state == State.Uninstalled && !gameInstalled && availabilityConditions);
        optionsCarrousel.SwitchUpdate(state == State.Obsolete && availabilityConditions);
        optionsCarrousel.SwitchRepair((state == State.Updated || state == State.Downloaded || state == State.Beta) && gameInstalled && availabilityConditions);
        optionsCarrousel.SwitchUninstall(state != State.Uninstalled && state != State.Downloading && state != State.Installing && gameInstalled);
        optionsCarrousel.SwitchCancel(state == State.Downloading || state == State.Installing);
        playButton.interactable = state != State.Installing && gameInstalled;
        playButton.gameObject.SetActive(gameInstalled);
        gameDescription.gameObject.SetActive(!gameInstalled);
        gameSwitchTabs.RefreshAvailability(canClose == 0);
    }

    IEnumerator getVersion()
    {
        string dataFile = ("file:///" + saLoc + Decrypt.Destlit("jjntJ")).Replace("\\", "/");
        UnityWebRequest www = new UnityWebRequest(dataFile + Decrypt.Destlit(" o{a"));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.SendWebRequest();
        yield return new WaitUntil(() => www.isDone);
        if (www.responseCode == 404)
        {
            www = new UnityWebRequest(dataFile + Decrypt.Destlit(" \u007Fba"));
            www.downloadHandler = new DownloadHandlerBuffer();
            www.SendWebRequest();
            yield return new WaitUntil(() => www.isDone);
            if (www.responseCode == 404)
            {
                state = State.Uninstalled;
                yield break;
            }
        }
        currentVersion = Version.CreateFromFullNumber(www.downloadHandler.text.Replace("\n", "."));
        string pathFile = ("file:///" + saLoc + Decrypt.Destlit("jjntL")).Replace("\\", "/");
        UnityWebRequest wwwP = new UnityWebRequest(pathFile + Decrypt.Destlit(" o{a"));
        wwwP.downloadHandler = new DownloadHandlerBuffer();
        wwwP.SendWebRequest();
        yield return new WaitUntil(() => wwwP.isDone);
        if (wwwP.responseCode == 404)
        {
            wwwP = new UnityWebRequest(pathFile + Decrypt.Destlit(" \u007Fba"));
            wwwP.downloadHandler = new DownloadHandlerBuffer();
            wwwP.SendWebRequest();
            yield return new WaitUntil(() => wwwP.isDone);
            if (wwwP.responseCode == 404)
            {
                LAPIPath = "";
                yield break;
            }
        }
        LAPIPath = wwwP.downloadHandler.text.Trim().Trim('/') + "/LyokoAPI_UserFile";
        foreach (string s in Enum.GetNames(typeof(Environment.SpecialFolder)))
        {
            if (LAPIPath.Contains("[" + s + "]"))
            {
                LAPIPath = LAPIPath.Replace("[" + s + "]", Environment.GetFolderPath((Environment.SpecialFolder)Enum.Parse(typeof(Environment.SpecialFolder), s)));
            }
        }
    }

    IEnumerator updateIcon()
    {
        bool icon = true;
        bool title = true;
        
        string dataFile = ("file:///" + saLoc + Decrypt.Destlit("jjnt")).Replace("\\", "/");
        UnityWebRequest www = new UnityWebRequest(dataFile + Decrypt.Destlit("G%~th"));
        www.downloadHandler = new DownloadHandlerTexture();
        www.SendWebRequest();
        yield return new WaitUntil(() => www.isDone);
        if (www.responseCode == 404)
        {
            www = new UnityWebRequest(dataFile + Decrypt.Destlit("G%j{{"));
            www.downloadHandler = new DownloadHandlerTexture();
            www.SendWebRequest();
            yield return new WaitUntil(() => www.isDone);
            if (www.responseCode == 404)
            {
                ReloadDefaultIcons(1);
                icon = false;
            }
        }
        UnityWebRequest www2 = new UnityWebRequest(dataFile + Decrypt.Destlit("Z%~th"));
        www2.downloadHandler = new DownloadHandlerTexture();
        www2.SendWebRequest();
        yield return new WaitUntil(() => www2.isDone);
        if (www2.responseCode == 404)
        {
            www2 = new UnityWebRequest(dataFile + Decrypt.Destlit("Z%j{{"));
            www2.downloadHandler = new DownloadHandlerTexture();
            www2.SendWebRequest();
            yield return new WaitUntil(() => www2.isDone);
            if (www2.responseCode == 404)
            {
                ReloadDefaultIcons(2);
                title = false;
            }
        }
        if (icon && www != null)
        {
            Texture2D sourceTexture = ((DownloadHandlerTexture)www.downloadHandler).texture;
            Texture2D myTexture = null;

            if (sourceTexture != null)
            {
                myTexture = new Texture2D(sourceTexture.width, sourceTexture.height, sourceTexture.format, true);
                myTexture.LoadImage(www.downloadHandler.data);
            }
            if (myTexture != null)
            {
                iconImage.sprite = Sprite.Create(myTexture, new Rect(0, 0, myTexture.width, myTexture.height), iconImage.GetComponent<RectTransform>().pivot);
            }
        }
        if (title && www2 != null)
        {
            Texture2D sourceTexture = ((DownloadHandlerTexture)www2.downloadHandler).texture;
            Texture2D myTexture = null;

            if (sourceTexture != null)
            {
                myTexture = new Texture2D(sourceTexture.width, sourceTexture.height, sourceTexture.format, true);
                myTexture.LoadImage(www2.downloadHandler.data);
            }
            if (myTexture != null)
            {
                titleImage.sprite = Sprite.Create(myTexture, new Rect(0, 0, myTexture.width, myTexture.height), titleImage.GetComponent<RectTransform>().pivot);
            }
        }
    }

    IEnumerator getOnlineVersionData()
    {
        downloadPercentage = 0;
        
        while (KolossusVersionManager.basicMode == -1)
        {
            yield return new WaitWhile(() => KolossusVersionManager.basicMode == -1);
        }
        if (KolossusVersionManager.basicMode == 1)
        {
            StartCoroutine(fallbackGetOnlineVersionData());
            yield break;
        }
        else if (KolossusVersionManager.basicMode == -2)
        {
            if(KolossusVersionManager.instance.state == KolossusVersionManager.State.NoConnexion)
            {
                isConnected = false;
                dataDownloaded = false;
                state = State.NoConnexion;
            } else
            {
                isConnected = false;
                dataDownloaded = false;
                errorCode = KolossusVersionManager.instance.errorCode;
                state = State.Error;
            }
            yield break;
        }
        
        UnityWebRequest www = new UnityWebRequest(versionControl);
        www.downloadHandler = new DownloadHandlerBuffer();
        www.SendWebRequest();

        while(!www.isDone)
        {
            downloadPercentage = www.downloadProgress * 100;
            yield return null;
        }
        downloadPercentage = 100;

        // https://answers.unity.com/questions/1290246/what-is-the-difference-between-iserror-and-isnetwo.html :
        // "isHttpError = True: a 400 or 500 response code"
        // "isNetworkError = True: cannot get response at all"
        if (www.responseCode == 0)
        {
            isConnected = false;
            dataDownloaded = false;
            Debug.LogError("Error on downloading data from main server (" + gameNameLong + ") HTTP 0/Assuming no connexion");
            state = State.NoConnexion;
            yield break;
        }
        if (www.isHttpError)
        {
            errorCode = "HTTP " + www.responseCode + "/" + ((HttpStatusCode)www.responseCode).ToString();

            Debug.LogWarning("Error on downloading data from main server (" + gameNameLong + ") " + errorCode + "\nUsing fallback server");
            StartCoroutine(fallbackGetOnlineVersionData());
            yield break;
        }
        if (www.isNetworkError)
        {
            errorCode = www.error;

            Debug.LogWarning("Error on downloading data from main server (" + gameNameLong + ") " + errorCode + "\nUsing fallback server");
            StartCoroutine(fallbackGetOnlineVersionData());
            yield break;
        }

        string platform = "LINUX";

        anyPlatformAvailable = false;

        JSONNode FileContent = JSON.Parse(www.downloadHandler.text);
        bool invalidFile = false;
        JSONNode Game = null;
        JSONNode Platform = null;
        if(FileContent.AsArray.Count == 0)
        {
            invalidFile = true;
        }
        foreach (JSONNode gameInfo in FileContent.AsArray)
        {
            if(!gameInfo.HasKey("game") || !gameInfo.HasKey("access") || !gameInfo.HasKey("Versions") || gameInfo["Versions"].AsArray.Count == 0)
            {
                invalidFile = true;
                continue;
            }
            if (gameInfo["game"].Value != gameName.ToString() || gameInfo["access"].Value != "PUBLIC")
                continue;
            Game = gameInfo;
            foreach (JSONNode version in gameInfo["Versions"].AsArray)
            {
                if (!version.HasKey("platform") || !version.HasKey("curVerNum") || !version.HasKey("URL"))
                {
                    invalidFile = true;
                    continue;
                }
                string ver = version["curVerNum"].Value.Trim();
                if (!Version.IsUnavailable(Version.CreateFromFullNumber(ver)) && !string.IsNullOrWhiteSpace(version["URL"].Value))
                    anyPlatformAvailable = true;
                if (version["platform"].Value != platform)
                    continue;
                Platform = version;

                onlineVersion = Version.CreateFromFullNumber(ver);
                updateURL = version["URL"].Value.Trim();
                string[] patchFromVersionsString = new string[0];
                if (version.HasKey("patchFrom") && !string.IsNullOrEmpty(version["patchFrom"].Value))
                    patchFromVersionsString = version["patchFrom"].Value.Split(';');
                
                patchFromVersion = new (Version, bool)[patchFromVersionsString.Length];
                for (int i = patchFromVersionsString.Length - 1; i >= 0; i--)
                {
                    patchFromVersion[i] = (Version.CreateFromFullNumber(patchFromVersionsString[i].TrimStart('!')), patchFromVersionsString[i].StartsWith("!"));
                }
                if (version.HasKey("patchURL") && !string.IsNullOrEmpty(version["patchURL"].Value))
                    patchURL = version["patchURL"].Value.Split(';');
                if(patchFromVersion.Length != patchURL.Length)
                {
                    Debug.LogError("Patch data is uneven. Patch mode disabled.");
                    patchFromVersion = new (Version, bool)[0];
                    patchURL = new string[0];
                } else
                {
                    for (int i = patchURL.Length - 1; i >= 0; i--)
                    {
                        patchURL[i] = patchURL[i].Trim().Trim('\n');
                    }
                }
                if (version.HasKey("versionIcon") && !string.IsNullOrWhiteSpace(version["versionIcon"].Value))
                    onlineVersionIconPath = version["versionIcon"].Value;
                if (version.HasKey("versionLogo") && !string.IsNullOrWhiteSpace(version["versionLogo"].Value))
                    onlineVersionLogoPath = version["versionLogo"].Value;
            }
            if (Game != null && Platform != null)
            {
                if (gameInfo.HasKey("trailerID") && !string.IsNullOrWhiteSpace(gameInfo["trailerID"].Value))
                {
                    latTrailerID = gameInfo["trailerID"].Value;
                }
                if (gameInfo.HasKey("overrideListID") && !string.IsNullOrWhiteSpace(gameInfo["overrideListID"].Value))
                {
                    trailerListID = gameInfo["overrideListID"].Value;
                }
            }
        }
        if (trailerListID == "default") trailerListID = "PL22E20FC527F52BEB";
        if (Game == null || Platform == null)
        {
            if (invalidFile)
                Debug.LogWarning("The " + gameNameLong + " data downloaded from the main server is invalid. Using backup server");
            else
                Debug.LogWarning(gameNameLong + " build not found on the data downloaded from main server. Using backup server");
            StartCoroutine(fallbackGetOnlineVersionData());
            yield break;
        }
        
        if (!string.IsNullOrEmpty(updateURL) && updateURL != "cl.fr")
        {
            if (downloadSizeCache.ContainsKey(updateURL) && downloadSizeCache[updateURL] != 0)
            {
                downloadSize = downloadSizeCache[updateURL];
            } else {
                UnityWebRequest req = new UnityWebRequest(updateURL);
                req.method = "HEAD";
                req.SendWebRequest();
                yield return new WaitUntil(() => req.isDone);

                if (req.isHttpError)
                {
                    Debug.LogError(gameNameLong + " size request error: HTTP " + req.responseCode + "/" + ((HttpStatusCode)req.responseCode).ToString() + " (on url: " + updateURL + ")");
                    updateURL = "";
                    downloadSize = 0;
                }
                else if (req.isNetworkError)
                {
                    Debug.LogError(gameNameLong + " size request error: " + req.error + " (on url: " + updateURL + ")");
                    updateURL = "";
                    downloadSize = 0;
                }
                else
                {
                    if (long.TryParse(req.GetResponseHeader("Content-Length"), out downloadSize))
                    {
                        if (downloadSizeCache.ContainsKey(updateURL))
                            downloadSizeCache[updateURL] = downloadSize;
                        else
                            downloadSizeCache.Add(updateURL, downloadSize);
                    }
                    
                    Debug.Log(gameNameLong + " size request: " + downloadSize + " from header " + req.GetResponseHeader("Content-Length") + " (on url: " + updateURL + ")");
                }
            }
        } else
        {
            downloadSize = 0;
        }

        patchSize = new long[patchURL.Length];
        for (int i = 0; i < patchURL.Length; i++)
        {
            if (!string.IsNullOrEmpty(patchURL[i]) && patchURL[i] != "cl.fr")
            {
                if (downloadSizeCache.ContainsKey(patchURL[i]) && downloadSizeCache[patchURL[i]] != 0)
                {
                    patchSize[i] = downloadSizeCache[patchURL[i]];
                } else
                {
                    UnityWebRequest req = new UnityWebRequest(patchURL[i]);
                    req.method = "HEAD";
                    req.SendWebRequest();
                    yield return new WaitUntil(() => req.isDone);
                    if (req.isHttpError)
                    {
                        Debug.LogError(gameNameLong + " size request error: HTTP " + req.responseCode + "/" + ((HttpStatusCode)req.responseCode).ToString() + " (on url: " + patchURL[i] + ")");
                        patchURL[i] = "";
                        patchSize[i] = 0;
                    }
                    else if (req.isNetworkError)
                    {
                        Debug.LogError(gameNameLong + " size request error: " + req.error + " (on url: " + patchURL[i] + ")");
                        patchURL[i] = "";
                        patchSize[i] = 0;
                    }
                    else
                    {
                        if (long.TryParse(req.GetResponseHeader("Content-Length"), out patchSize[i]))
                        {
                            if (downloadSizeCache.ContainsKey(patchURL[i]))
                                downloadSizeCache[patchURL[i]] = patchSize[i];
                            else
                                downloadSizeCache.Add(patchURL[i], patchSize[i]);
                        }
                        Debug.Log(gameNameLong + " size request: " + patchSize[i] + " from header " + req.GetResponseHeader("Content-Length") + " (on url: " + patchURL[i] + ")");
                    }
                }
            }
            else
            {
                patchSize[i] = 0;
            }
        }
        if (!string.IsNullOrEmpty(latTrailerID.Trim()))
            StartCoroutine(getTrailerThumbnail(latTrailerID));

        isConnected = true;
        dataDownloaded = true;
        checkDone = true;
        SetStateWithOnlineData();

        Debug.Log("### " + gameNameLong + " data from main server");
    }

    IEnumerator fallbackGetOnlineVersionData()
    {
        downloadPercentage = 0;
        string link = Online.GoogleDrive.GetSheetDownloadLink(fallbackVersionControl.Dealstca(-11).Trim());
        UnityWebRequest www = new UnityWebRequest(link);
        www.downloadHandler = new DownloadHandlerBuffer();
        www.SendWebRequest();

        while (!www.isDone)
        {
            downloadPercentage = www.downloadProgress * 100;
            yield return null;
        }
        downloadPercentage = 100;
        
        if (www.responseCode == 0)
        {
            isConnected = false;
            dataDownloaded = false;

            Debug.LogError("Error on downloading data (" + gameNameLong + ") HTTP 0/Assuming no connexion");
            state = State.NoConnexion;
            yield break;
        }
        if (www.isHttpError)
        {
            isConnected = false;
            dataDownloaded = false;
            errorCode = "HTTP " + www.responseCode + "/" + ((HttpStatusCode)www.responseCode).ToString();

            Debug.LogError("Error on downloading data (" + gameNameLong + ") " + errorCode);
            state = State.Error;
            yield break;
        }
        if (www.isNetworkError)
        {
            isConnected = false;
            dataDownloaded = false;
            errorCode = www.error;

            Debug.LogError("Error on downloading data (" + gameNameLong + ") " + errorCode);
            state = State.Error;
            yield break;
        }

        string platform = ".lin";

        CSVReader reader = CSVReader.New(www.downloadHandler.text);

        latTrailerID = reader.SafeParse("trailerID", gameName.ToString());
        trailerListID = reader.SafeParse("overrideListID", gameName.ToString());

        if (!reader.GetColumns().Contains(gameNameLong))
        {
            state = State.UnavPerms;
            downloadPercentage = 0;
            if (trailerListID == "default") trailerListID = "PL22E20FC527F52BEB";
            if (!string.IsNullOrEmpty(latTrailerID.Trim()))
                yield return StartCoroutine(getTrailerThumbnail(latTrailerID));
            yield break;
        }
        string onlineVersion = reader.SafeParse("curVerNum" + platform, gameNameLong).Trim().Trim(',').Replace(",", ".");

        updateURL = reader.SafeParse("URL" + platform, gameNameLong).Trim().Trim(',');
        onlineVersionIconPath = reader.SafeParse("versionIcon" + platform, gameNameLong).Trim();
        onlineVersionLogoPath = reader.SafeParse("versionLogo" + platform, gameNameLong).Trim();

        string[] patchFromVersionsString = new string[0];
        string patchFromVersionString = null;
        if (!string.IsNullOrEmpty(patchFromVersionString = reader.SafeParse("patchFrom" + platform, gameNameLong).Trim().Trim(',').Replace(",",".")))
            patchFromVersionsString = patchFromVersionString.Split(';');
        string patchURLString = null;
        if (!string.IsNullOrEmpty(patchURLString = reader.SafeParse("patchURL" + platform, gameNameLong).Trim().Trim(',')))
            patchURL = patchURLString.Split(';');

        this.onlineVersion = Version.CreateFromFullNumber(onlineVersion);
        patchFromVersion = new (Version, bool)[patchFromVersionsString.Length];
        for (int i = patchFromVersionsString.Length - 1; i >= 0; i--)
        {
            patchFromVersion[i] = (Version.CreateFromFullNumber(patchFromVersionsString[i].TrimStart('!')), patchFromVersionsString[i].StartsWith("!"));
        }
        if (patchFromVersion.Length != patchURL.Length)
        {
            Debug.LogError("Patch data is uneven. Patch mode disabled.");
            patchFromVersion = new (Version, bool)[0];
            patchURL = new string[0];
        } else
        {
            for (int i = patchURL.Length - 1; i >= 0; i--)
            {
                patchURL[i] = patchURL[i].Trim().Trim('\n');
            }
        }

        if (!string.IsNullOrEmpty(updateURL) && updateURL != "cl.fr")
        {
            if(downloadSizeCache.ContainsKey(updateURL) && downloadSizeCache[updateURL] != 0)
            {
                downloadSize = downloadSizeCache[updateURL];
            } else {
                UnityWebRequest req = new UnityWebRequest(updateURL);
                req.method = "HEAD";
                req.SendWebRequest();
                yield return new WaitUntil(() => req.isDone);
                // https://answers.unity.com/questions/1290246/what-is-the-difference-between-iserror-and-isnetwo.html :
                // "isHttpError = True: a 400 or 500 response code"
                // "isNetworkError = True: cannot get response at all"
                if (req.isHttpError)
                {
                    Debug.LogError(gameNameLong + " size request error: HTTP " + req.responseCode + "/" + ((HttpStatusCode)req.responseCode).ToString() + " (on url: " + updateURL + ")");
                    updateURL = "";
                    downloadSize = 0;
                }
                else if (req.isNetworkError)
                {
                    Debug.LogError(gameNameLong + " size request error: " + req.error + " (on url: " + updateURL + ")");
                    updateURL = "";
                    downloadSize = 0;
                }
                else
                {
                    if (long.TryParse(req.GetResponseHeader("Content-Length"), out downloadSize))
                    {
                        if (downloadSizeCache.ContainsKey(updateURL))
                            downloadSizeCache[updateURL] = downloadSize;
                        else
                            downloadSizeCache.Add(updateURL, downloadSize);
                    }

                    Debug.Log(gameNameLong + " size request: " + downloadSize + " from header " + req.GetResponseHeader("Content-Length") + " (on url: " + updateURL + ")");
                }
            }
        } else
        {
            downloadSize = 0;
        }

        patchSize = new long[patchURL.Length];
        for (int i = 0; i < patchURL.Length; i++)
        {
            if (!string.IsNullOrEmpty(patchURL[i]) && patchURL[i] != "cl.fr")
            {
                if (downloadSizeCache.ContainsKey(patchURL[i]) && downloadSizeCache[patchURL[i]] != 0)
                {
                    patchSize[i] = downloadSizeCache[patchURL[i]];
                } else
                {
                    UnityWebRequest req = new UnityWebRequest(patchURL[i]);
                    req.method = "HEAD";
                    req.SendWebRequest();
                    yield return new WaitUntil(() => req.isDone);
                    if (req.isHttpError)
                    {
                        Debug.LogError(gameNameLong + " size request error: HTTP " + req.responseCode + "/" + ((HttpStatusCode)req.responseCode).ToString() + " (on url: " + patchURL[i] + ")");
                        patchURL[i] = "";
                        patchSize[i] = 0;
                    }
                    else if (req.isNetworkError)
                    {
                        Debug.LogError(gameNameLong + " size request error: " + req.error + " (on url: " + patchURL[i] + ")");
                        patchURL[i] = "";
                        patchSize[i] = 0;
                    }
                    else
                    {
                        if (long.TryParse(req.GetResponseHeader("Content-Length"), out patchSize[i]))
                        {
                            if (downloadSizeCache.ContainsKey(patchURL[i]))
                                downloadSizeCache[patchURL[i]] = patchSize[i];
                            else
                                downloadSizeCache.Add(patchURL[i], patchSize[i]);
                        }

                        Debug.Log(gameNameLong + " size request: " + patchSize[i] + " from header " + req.GetResponseHeader("Content-Length") + " (on url: " + patchURL[i] + ")");
                    }
                }
            }
            else
                patchSize[i] = 0;
        }

        // data
        {
            anyPlatformAvailable = true;
            if (Version.IsUnavailable(this.onlineVersion))
            {
                anyPlatformAvailable = false;
                foreach(CSVLine line in reader.lines)
                {
                    if (line.ID.StartsWith("curVerNum"))
                    {
                        string platformID = line.ID.Replace("curVerNum", "");
                        if (!string.IsNullOrEmpty(line[reader.GetColumnIDIndex(gameNameLong)]) && !Version.IsUnavailable(Version.CreateFromFullNumber(line[reader.GetColumnIDIndex(gameNameLong)])) && !string.IsNullOrEmpty(reader.SafeParse("URL" + platformID, gameNameLong).Trim().Trim(',')))
                        {
                            anyPlatformAvailable = true;
                        }
                    }
                }
            }
            if (anyPlatformAvailable && string.IsNullOrEmpty(updateURL))
            {
                anyPlatformAvailable = false;
                foreach (CSVLine line in reader.lines)
                {
                    if (line.ID.StartsWith("URL"))
                    {
                        string platformID = line.ID.Replace("URL", "");
                        if (!string.IsNullOrEmpty(line[reader.GetColumnIDIndex(gameNameLong)]) && !Version.IsUnavailable(Version.CreateFromFullNumber(reader.SafeParse("curVerNum" + platformID, gameNameLong, "-1.0.0", true).Trim().Trim(','))))
                        {
                            anyPlatformAvailable = true;
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(latTrailerID.Trim()))
                StartCoroutine(getTrailerThumbnail(latTrailerID));
            
            isConnected = true;
            dataDownloaded = true;
            checkDone = true;
            SetStateWithOnlineData();

            Debug.Log("### " + gameNameLong + " data from fallback server");
        }
    }

    IEnumerator getOnlineVersionIcons(UnityAction<float> onProgressUpdate)
    {
        if (gameName == Game.IFSCL && string.IsNullOrEmpty(onlineVersionIconPath))
            onlineVersionIconPath = "http://media.launcher.example/download/game/historiqueVersion/LOGO_game_" + onlineVersion.num1 + "" + onlineVersion.num2 + "X.png";
        if (gameName == Game.IFSCL && string.IsNullOrEmpty(onlineVersionLogoPath))
            onlineVersionLogoPath = "http://media.launcher.example/download/game/historiqueVersion/TITLE_game_" + onlineVersion.num1 + "" + onlineVersion.num2 + "X.png";
        if (!string.IsNullOrEmpty(onlineVersionIconPath))
        {
            UnityWebRequest icon = new UnityWebRequest(onlineVersionIconPath);
            icon.downloadHandler = new DownloadHandlerTexture();
            icon.SendWebRequest();
            while (!icon.isDone)
            {
                if (onProgressUpdate != null)
                    onProgressUpdate(icon.downloadProgress / 2); // 0->.5
                yield return null;
            }
            if (string.IsNullOrEmpty(icon.error))
            {
                iconImage.sprite = Sprite.Create(((DownloadHandlerTexture)icon.downloadHandler).texture, new Rect(0, 0, ((DownloadHandlerTexture)icon.downloadHandler).texture.width, ((DownloadHandlerTexture)icon.downloadHandler).texture.height), new Vector2(0.5f, 0.5f));
            }
        }
        if (!string.IsNullOrEmpty(onlineVersionLogoPath))
        {
            UnityWebRequest icon = new UnityWebRequest(onlineVersionLogoPath);
            icon.downloadHandler = new DownloadHandlerTexture();
            icon.SendWebRequest();
            while (!icon.isDone)
            {
                if (onProgressUpdate != null)
                    onProgressUpdate(icon.downloadProgress / 2);
                yield return null;
            }
            if (string.IsNullOrEmpty(icon.error))
            {
                titleImage.sprite = Sprite.Create(((DownloadHandlerTexture)icon.downloadHandler).texture, new Rect(0, 0, ((DownloadHandlerTexture)icon.downloadHandler).texture.width, ((DownloadHandlerTexture)icon.downloadHandler).texture.height), new Vector2(0.5f, 0.5f));
            }
        }
    }
    IEnumerator getTrailerThumbnail(string trailerID, UnityAction<float> onProgressUpdate = null)
    {
        UnityWebRequest www = new UnityWebRequest("https://i.ytimg.com/vi/" + trailerID + "/mqdefault.jpg");
        www.downloadHandler = new DownloadHandlerTexture();
        www.SendWebRequest();
        while (!www.isDone)
        {
            if (onProgressUpdate != null)
                onProgressUpdate(www.downloadProgress);
            yield return null;
        }
        if (string.IsNullOrEmpty(www.error))
        {
            latTrailerPic = Sprite.Create(((DownloadHandlerTexture)www.downloadHandler).texture, new Rect(0, 0, ((DownloadHandlerTexture)www.downloadHandler).texture.width, ((DownloadHandlerTexture)www.downloadHandler).texture.height), new Vector2(0.5f, 0.5f));
            trailerButton.Reload();
        }
    }

    private void DownloadUpdate()
    {
        string url = updateURL;
        if (patchMode)
            url = patchURL[patchId];
        if (url == "cl.fr")
        {
            Application.OpenURL("http://" + (Localization.language == "fr" ? "www" : "en") + ".launcher.example/game/download.cl");
            CancelDownload();
            return;
        }
        if(url.Trim() == "")
        {
            Initialize();
            state = State.Unavailable;
            return;
        }
        if (downloadingSetup)
        {
            Debug.LogWarning("Download called more than once");
            return;
        }
        downloadingSetup = true;
        StartCoroutine(getOnlineVersionIcons(null));

        Debug.Log("Starting download from: " + url + "\nto: " + zipPath);
        StartCoroutine(DownloadRoutine(url, zipPath));
    }

    public IEnumerator DownloadRoutine(string url, string path)
    {
        long size = downloadSize;
        if (patchMode)
            size = patchSize[patchId];
        Debug.Log("Download size = " + Round.RoundToDecimals(size / (1024f * 1024), 2) + "MB / free space = " + Round.RoundToDecimals(freeSpace / (1024f * 1024), 2) + "MB");
        while (size > freeSpace)
        {
            int returnFromPopup = 0;
            PopupsManager.Dialog.Show(DialogPopup.Type.NoFreeSpaceDownload,
                Round.RoundToDecimals(size / (1024f * 1024), 2) + "\n" +
                Round.RoundToDecimals(freeSpace / (1024f * 1024), 2) + "\n" +
                Round.RoundToDecimals((size - freeSpace) / (1024f * 1024), 2) + "\n" +
                gameDrive.VolumeLabel
                ,
                delegate () { returnFromPopup = 1; },
                new OptionButton("tryAgain", DialogPopup.green, PopupsManager.Dialog.CreateButtonAction(() => { returnFromPopup = 1; })),
                new OptionButton("cancel", DialogPopup.red, PopupsManager.Dialog.CreateButtonAction(() => { returnFromPopup = -1; })));
            updateDownloadDataCallback.Invoke();
            yield return new WaitWhile(() => returnFromPopup == 0);
            if (returnFromPopup == -1)
            {
                Debug.LogError("Not enough space on the disk (required " + size + ", available " + freeSpace + ")");
                errorCode = Localization.getPopup("notEnoughSpace");
                state = State.Error;
                yield break;
            }
        }
        UnityWebRequest www = new UnityWebRequest(url);
        downloadUWR = www;
        www.downloadHandler = new DownloadHandlerFile(path);
        downloadStart = DateTime.Now;
        www.SendWebRequest();
        while (!www.isDone)
        {
            downloadBytes = (long)www.downloadedBytes;
            downloadPercentage = www.downloadProgress * 100;
            if (size == 0)
            {
                long.TryParse(www.GetResponseHeader("Content-Length"), out size);
                if (!patchMode)
                    downloadSize = size;
                else
                    patchSize[patchId] = size;
            }
            CalculateRemainingTime();
            yield return null;
        }
        yield return new WaitForSeconds(2);
        downloadBytes = (long)www.downloadedBytes;
        downloadPercentage = www.downloadProgress * 100;
        if (size == 0)
        {
            long.TryParse(www.GetResponseHeader("Content-Length"), out size);
            if (!patchMode)
                downloadSize = size;
            else
                patchSize[patchId] = size;
        }
        Debug.Log("Download finished at: " + downloadPercentage + "% " + (downloadBytes / 1024 / 1024) + "MB (" + downloadBytes + " bytes) / " + (size / 1024 / 1024) + "MB (" + size + " bytes) after " + (DateTime.Now - downloadStart).ToHMSString());
        if (www.responseCode == 0)
        {
            isConnected = false;
            dataDownloaded = false;

            Debug.LogError("Error on downloading setup (" + gameNameLong + ") HTTP 0/Assumming disconnexion");
            state = State.NoConnexion;
            yield break;
        }
        if (www.isHttpError)
        {
            errorCode = "HTTP " + www.responseCode + "/" + ((HttpStatusCode)www.responseCode).ToString();

            Debug.LogError("Error on downloading data (" + gameNameLong + ") " + errorCode);
            state = State.Error;
            yield break;
        }
        if (www.isNetworkError)
        {
            errorCode = www.error;

            Debug.LogError("Error on downloading data (" + gameNameLong + ") " + errorCode);
            state = State.Error;
            yield break;
        }
        if(downloadBytes != size && size != 0)
        {
            PopupsManager.Dialog.Show(DialogPopup.Type.Info, "downloadIncomplete");
            errorCode = Localization.getUpdaterManager("dlErrIncomplete");

            Debug.LogError("Error on downloading data (" + gameNameLong + ") " + Localization.getUpdaterManager("dlErrIncomplete", "en"));
            state = State.Error;
            yield break;
        }
        Debug.Log("Download completed");
        downloadPercentage = 100f;
        installStart = DateTime.Now;
        StateInstalling();
        Debug.Log("Downloading finished: bytes written: " + (downloadBytes / 1024 / 1024) + "MB (" + downloadBytes + " bytes) / " + (size / 1024 / 1024) + "MB (" + size + " bytes)");
        downloadingSetup = false;

    }

    /// <summary>
    /// Calculate remaining time using (Elapsed time)*(Total download size)/(Downloaded bytes) - (Elapsed time) = (Remaining time)
    /// Only once at least 5% of the download is done and its total size is known
    /// </summary>
    public void CalculateRemainingTime()
    {
        if (downloadPercentage >= 5 && ((patchMode && patchSize[patchId] != 0) || (!patchMode && downloadSize != 0)))
        {
            double elapsedTime = (DateTime.Now - downloadStart).TotalSeconds;
            double totalDownloadTime = elapsedTime * (patchMode ? patchSize[patchId] : downloadSize) / downloadBytes;
            double remainingTime = totalDownloadTime - elapsedTime;
            timeRemaining = TimeSpan.FromSeconds(remainingTime);
            if (Keyboard.current.ctrlKey.isPressed && Keyboard.current.shiftKey.isPressed)
            { // this adds too much spam in the log - only do it if the player asks
                Debug.Log("Remaining time: " + (remainingTime) + " / Elapsed time: "
                + elapsedTime + " / Total download time: "
                + totalDownloadTime + 
                "\nDownload size:"
                + (patchMode ? patchSize[patchId] : downloadSize) + " / Downloaded bytes: "
                + downloadBytes);
            }
        }
        else
        {
            timeRemaining = default(TimeSpan);
        }
    }

    DateTime lastPlayingCheck;

    IEnumerator Install()
    {
        yield return Ninja.JumpToUnity;
        Debug.Log("Installation coroutine started");
        downloadBytes = 0;
        downloadSize = 0;
        timeRemaining = default(TimeSpan);
        downloadPercentage = 0;
        if (isPlaying || (gameInstalled && !IsDirectoryAvailable(gamePath)))
        {
            PopupsManager.Dialog.Show(DialogPopup.Type.InstallFinish, CancelDownload);
            yield return new WaitWhile(() => isPlaying);
            PopupsManager.Dialog.Show(DialogPopup.Type.WaitCloseGame);
            yield return new WaitWhile(() => !IsDirectoryAvailable(gamePath));
            PopupsManager.Dialog.Cancel();
        }
        string zip = zipPath;
        string pathSave = gamePath;
        Debug.Log("Installation started" +
            "\nZip path: " + zip +
            "\nGame path: " + pathSave);
        if (!CheckFile(zip))
        {
            installationLaunched = false;
            errorCode = Localization.getUpdaterManager("instErrNoFile");

            Debug.LogError("Installation error: no zip file saved");
            state = State.Error;
            StartCoroutine(getVersion());
            StartCoroutine(updateIcon());
            yield break;
        }

        CheckDir(pathSave);
        bool isValidZip = false;
        try
        {
            isValidZip = ZipFile.CheckZip(zip);
        }
        catch
        {
            isValidZip = false;
        }
        if (!isValidZip)
        {
            installationLaunched = false;
            errorCode = Localization.getUpdaterManager("instErrInvalidFile");

            Debug.LogError("Installation error: downloaded zip is invalid");
            state = State.Error;
            StartCoroutine(getVersion());
            StartCoroutine(updateIcon());
            yield break;
        }

        if(Directory.Exists(gamePath + "_old"))
        {
            try
            {
                Directory.Delete(gamePath + "_old", true);
            }
            catch (Exception e)
            {
                installationLaunched = false;
                errorCode = Localization.getUpdaterManager("instErrCantDeleteOld");

                Debug.LogError(gamePath + "_old" + "\ndeletion error (installation startup):\n" +
                    e.Message);
                state = State.Error;
                StartCoroutine(getVersion());
                StartCoroutine(updateIcon());
                yield break;
            }
        }
        if(Directory.Exists(gamePath))
        {
            try
            {
                if (patchMode)
                    DirectoryCopy(gamePath, gamePath + "_old", true);
                else
                    Directory.Move(gamePath, gamePath + "_old");
            }
            catch (Exception e)
            {
                installationLaunched = false;
                errorCode = Localization.getUpdaterManager("instErrCantRename");

                Debug.LogError(gamePath + "\nto\n" + gamePath + "_old" + " renaming error (installation startup):\n" +
                    e.Message);
                state = State.Error;
                StartCoroutine(getVersion());
                StartCoroutine(updateIcon());
                yield break;
            }
        }
        yield return new WaitForEndOfFrame();

        yield return Ninja.JumpBack;
        bool passOK = true;
        pass = null;
        do
        {
            if(!ZipUtil.CheckPass(zip, pass))
            {
                yield return Ninja.JumpToUnity;
                if(passOK)
                {
                    PopupsManager.Password.Show(this);
                    pass = "";
                    passOK = false;
                    yield return new WaitWhile(() => pass == "");
                }
                else
                {
                    PopupsManager.Password.Show(this, true);
                    passOK = false;
                    pass = "";
                    yield return new WaitWhile(() => pass == "");
                }
                yield return Ninja.JumpBack;
            }
            else
            {
                passOK = true;
            }
        } while (!passOK);
        yield return Ninja.JumpToUnity;
        using (ZipFile zipFile = ZipFile.Read(zip))
        {
            long gameSize = 0;
            foreach (var entry in zipFile)
            {
                gameSize += entry.UncompressedSize;
            }
            Debug.Log("Download size = " + Round.RoundToDecimals(gameSize / (1024f * 1024), 2) + "MB / free space = " + Round.RoundToDecimals(freeSpace / (1024f * 1024), 2) + "MB");
            while (gameSize > freeSpace)
            {
                int returnFromPopup = 0;
                PopupsManager.Dialog.Show(DialogPopup.Type.NoFreeSpaceInstall,
                    Round.RoundToDecimals(gameSize / (1024f * 1024), 2) + "\n" +
                    Round.RoundToDecimals(freeSpace / (1024f * 1024), 2) + "\n" +
                    Round.RoundToDecimals((gameSize - freeSpace) / (1024f * 1024), 2) + "\n" +
                    gameDrive.VolumeLabel
                    ,
                    delegate () { returnFromPopup = 1; },
                    new OptionButton("tryAgain", DialogPopup.green, PopupsManager.Dialog.CreateButtonAction(() => { returnFromPopup = 1; })),
                    new OptionButton("cancel", DialogPopup.red, PopupsManager.Dialog.CreateButtonAction(() => { returnFromPopup = -1; })));
                updateDownloadDataCallback.Invoke();
                yield return new WaitWhile(() => returnFromPopup == 0);
                if(returnFromPopup == -1)
                {
                    Debug.LogError("Not enough space on the disk (required " + gameSize + ", available " + freeSpace + ")");
                    try { if (!patchMode && Directory.Exists(gamePath + "_old")) Directory.Move(gamePath + "_old", gamePath); } catch (IOException e) { Debug.LogError(e.Message); }
                    errorCode = Localization.getPopup("notEnoughSpace");
                    state = State.Error;
                    yield break;
                }
            }
        }
        yield return new WaitForEndOfFrame();

        yield return Ninja.JumpBack;
        ZipUtil.UnzipWithPass(zip, pathSave, pass, UpdateInstallProgress);
        yield return Ninja.JumpToUnity;
        

        ProcessStartInfo p;
        p = new ProcessStartInfo();
        p.FileName = "/bin/chmod";
        p.Arguments = "775 \"" + exePath + "\"";
        p.RedirectStandardOutput = true;
        p.RedirectStandardError = true;
        p.UseShellExecute = false;
        p.CreateNoWindow = true;
        Process proc = new Process();
        proc.StartInfo = p;
        proc.ErrorDataReceived += delegate (object sender, DataReceivedEventArgs e)
        {
            Debug.LogError(e.Data);
        };
        proc.OutputDataReceived += delegate (object sender, DataReceivedEventArgs e)
        {
            Debug.Log(e.Data);
        };
        proc.Exited += delegate (object sender, EventArgs e)
        {
            Debug.Log("Exit process: " + e);
        };
        proc.Start();
        Debug.Log("Running chmod 775 " + "\"" + exePath + "\"");

        // Remove files to remove after patch
        string removeFilesPath = Path.Combine(gamePath, "FilesToRemoveOnPatch.txt");
        if(File.Exists(removeFilesPath))
        {
            string[] filesToRemove = File.ReadAllLines(removeFilesPath);
            for (int i = -1; i < filesToRemove.Length; i++)
            {
                if (i == -1 || (!string.IsNullOrEmpty(filesToRemove[i]) && !Path.IsPathRooted(filesToRemove[i])))
                {
                    string filePath = i == -1 ? removeFilesPath : Path.Combine(gamePath, filesToRemove[i]);
                    DirectoryInfo parent = Directory.GetParent(filePath);
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(filePath + " deletion error (patch removal request):\n" +
                            e.Message);
                    }
                    while(parent.Exists && parent.GetFiles().Length == 0 && parent.GetDirectories().Length == 0)
                    {
                        DirectoryInfo workParent = parent;
                        parent = workParent.Parent;
                        try
                        {
                            workParent.Delete();
                        } catch(Exception e)
                        {
                            Debug.LogError(workParent.FullName + " deletion error (patch removal request):\n" +
                            e.Message);
                            break;
                        }
                    }
                }
            }
        }

        // finalization
        if (Directory.Exists(gamePath + "_old"))
        {
            try
            {
                Directory.Delete(gamePath + "_old", true);
            }
            catch (Exception e)
            {
                Debug.LogError(gamePath + "_old" + " deletion error (installation finished):\n" +
                    e.Message);
            }
        }
    
        try
        {
            File.Delete(zipPath);
        }
        catch (Exception e)
        {
            Debug.LogError(zipPath + " deletion error (installation finished):\n" +
                e.Message);
        }
        Dictionary<string, object> parameters = new Dictionary<string, object>
        {
            {"kolossus_ver", KolossusVersionManager.instance.currentVersion.niceNumber() },
            {"game_name", gameName.ToString() },
            {"game_ver", onlineVersion.niceNumber() }
        };
        string paramStr = "";
        foreach (KeyValuePair<string, object> entry in parameters)
        {
            paramStr += "\n  " + entry.Key + ": " + entry.Value;
        }
        UnityEngine.Analytics.AnalyticsResult ar = UnityEngine.Analytics.Analytics.CustomEvent("Installation", parameters);
        Debug.Log("Analytics event \"Installation\" sent. Result: " + ar.ToString() + "\nParameters:" + paramStr);

        StateDownloaded();

        installationLaunched = false;
        StartCoroutine(getVersion());
        StartCoroutine(updateIcon());

        Debug.Log("Installation finished after " + (DateTime.Now - installStart).ToHMSString());
    }

    public void UpdateInstallProgress(object sender, ExtractProgressEventArgs e)
    {
        if (e.EventType == ZipProgressEventType.Extracting_BeforeExtractEntry)
        {
            downloadPercentage_threadSafe = (int)((float)e.EntriesExtracted / e.EntriesTotal * 100);
        }
    }

    public static bool IsDirectoryAvailable(string path)
    {
        try
        {
            if (File.GetAttributes(path).HasFlag(FileAttributes.Directory))
            {
                if (!Directory.Exists(path))
                    return true;
                bool x = true;
                foreach (string dir in Directory.GetDirectories(path))
                {
                    x = x && IsDirectoryAvailable(dir);
                }
                foreach (string f in Directory.GetFiles(path))
                {
                    x = x && IsDirectoryAvailable(f);
                }
                return x;
            }
            else
            {
                if (!File.Exists(path))
                    return true;
                try
                {
                    using (FileStream f = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                        f.Close();
                }
                catch (IOException)
                {
                    return false;
                }
                return true;
            }
        }
        catch
        {
            return true; // nice one ! return true so it would be able to install :D
        }
    }
    public static bool CheckDir(string path)
    {
        if (!Directory.Exists(Path.GetDirectoryName(path)))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            return false;
        }
        return true;
    }
    public static bool CheckFile(string path)
    {
        if (!Directory.Exists(Path.GetDirectoryName(path)))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
        }

        if (!File.Exists(path))
        {
            File.CreateText(path).Close();
            return false;
        }
        return true;
    }

    private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
    {
        // Get the subdirectories for the specified directory.
        DirectoryInfo dir = new DirectoryInfo(sourceDirName);

        if (!dir.Exists)
        {
            throw new DirectoryNotFoundException(
                "Source directory does not exist or could not be found: "
                + sourceDirName);
        }

        DirectoryInfo[] dirs = dir.GetDirectories();

        // Create the destination directory
        Directory.CreateDirectory(destDirName);

        // Get the files in the source directory and copy them to the new location.
        FileInfo[] files = dir.GetFiles();
        foreach (FileInfo file in files)
        {
            file.CopyTo(Path.Combine(destDirName, file.Name), false);
        }

        // If copying subdirectories, copy them and their contents to new location.
        if (copySubDirs)
        {
            foreach (DirectoryInfo subdir in dirs)
            {
                DirectoryCopy(subdir.FullName, Path.Combine(destDirName, subdir.Name), copySubDirs);
            }
        }
    }

    public void PassCheck(string input)
    {
        pass = input;
    }
    public void CancelPassword()
    {
        if (File.Exists(zipPath))
        {
            try
            {
                File.Delete(zipPath);
            }
            catch (IOException e)
            {
                Debug.LogError(e.Message);
            }
        }
        if (Directory.Exists(gamePath))
        {
            try
            {
                Directory.Delete(gamePath, true);
            }
            catch (IOException e)
            {
                Debug.LogError(e.Message);
            }
        }
        if (Directory.Exists(gamePath + "_old"))
        {
            try
            {
                Directory.Move(gamePath + "_old", gamePath);
            }
            catch (IOException e)
            {
                Debug.LogError(e.Message);
            }
        }
        installationLaunched = false;
        Initialize();
    }
    public void Cancel()
    {
        DialogPopup.Type type = DialogPopup.Type.Nothing;
        UnityAction action = null;
        if (canClose == 1)
        {
            type = DialogPopup.Type.CancelDownload;
            action = CancelDownload;
        }
        else if (canClose == 2)
        {
            type = DialogPopup.Type.CancelInstall;
            action = CancelInstallation;
        }
        PopupsManager.Dialog.Show(type, action);
    }
    public void CancelDownload()
    {
        StopAllCoroutines();
        if (downloadUWR != null) downloadUWR.Abort();
        Initialize();
    }
    public void CancelInstallation()
    {
        StopAllCoroutines();
        CancelPassword();
    }

    public void Uninstall()
    {
        PopupsManager.Dialog.Show(DialogPopup.Type.Uninstall, UninstallChecked);
    }

    public void UninstallChecked()
    {
        StartCoroutine(UninstallCoroutine());
    }

    public IEnumerator UninstallCoroutine()
    {
        if (isPlaying || !IsDirectoryAvailable(gamePath))
        {
            PopupsManager.Dialog.Show(DialogPopup.Type.UninstallFinish, CancelDownload);
            yield return new WaitWhile(() => isPlaying);
            PopupsManager.Dialog.Show(DialogPopup.Type.WaitCloseGame);
            yield return new WaitWhile(() => !IsDirectoryAvailable(gamePath));
            PopupsManager.Dialog.Cancel();
        }
        bool deleted = false;
        while (!deleted)
        {
            try
            {
                deleted = true;
                Directory.Delete(gamePath, true);
                state = State.Uninstalled;
            }
            catch(IOException e)
            {
                deleted = false;
                Debug.Log("Exception when deleting game files: assuming game in use: " + e.Message);
            }
            if(!deleted)
                yield return new WaitForEndOfFrame();
        }
        Initialize();
    }

    public string GetGamePath()
    {
        if (gameInstalled)
            return gamePath;
        return "";
    }
    public string GetPluginsPath()
    {
        if (gameInstalled)
            return LAPIPath;
        return "";
    }
    public string LAPIPath
    {
        get;
        private set;
    }

    public void Play()
    {
        if(!gameInstalled)
        {
            RefreshButtons();
            return;
        }
        Process.Start(exePath);
        if(WindowManager.closeAfterPlay && WindowManager.CheckCanClose())
        {
            WindowManager.Close();
            return;
        }
        playStateChangedCallback.Invoke(true);
    }

    public void StateDownloading()
    {
        state = State.Downloading;
        DownloadUpdate();
    }

    public void StateDownloaded()
    {
        state = State.Downloaded;
        SetDefaultButton();
    }
    public void StateInstalling()
    {
        state = State.Installing;
        downloadPercentage = 0;
    }
}
