/*
 * Runs the launcher end to end through its UI. Each test shapes the served data files or the local
 * game folder, then launches or restarts. It clicks objects by name and steps frames until a
 * check, install or session state is reached, then compares states and shown texts. Every edit to
 * a served file is followed by Restart before the next check is read. Setting STUB_WEB_BASE to a
 * loopback port with no server is how a test makes every online check fail.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

public class TextTests : LauncherTest
{
	[Fact]
	public void TextsComeFromEachTableInTheCurrentLanguage()
	{
		Localization.ChangeLanguage("fr");
		Assert.Equal("Retour", Localization.getGeneric("back"));
		Assert.Equal("JOUER", Localization.getUpdaterManager("play"));
		Assert.Equal("Une nouvelle version du Kolossus est disponible.", Localization.getKolossusUpdater("kolossusObsolete"));
		Assert.Equal("MOT DE PASSE REQUIS", Localization.getPopup("passwordAsk"));
		Assert.Equal("SELECTION DE LA LANGUE", Localization.getSettings("languageSelection"));
		Assert.Equal("Serveur {name}", Localization.getDiscordWidget("serverName"));
		Assert.Equal("Télécharge {game}", Localization.getDiscordRichPresence("game_downloading"));
		// A language passed as the second argument replaces the current one for this lookup only,
		// and for "de" the expected result is the English text.
		Assert.Equal("Back", Localization.getGeneric("back", "de"));
		// A key with no row is not an error: the getter returns a marker text with the key
		// appended.
		Assert.Equal("NOTFOUND : noSuchRow", Localization.getPopup("noSuchRow"));
		// The row is shared through Instance, so blanking its French text affects every later
		// lookup until the finally block puts it back; an empty translation is expected to fall
		// back to the English text.
		Translations.Row back = Translations.Generic.Instance.GetRow("back");
		back._fr = "";
		try
		{
			Assert.Equal("Back", Localization.getGeneric("back"));
		}
		finally
		{
			back._fr = "Retour";
		}
		// Translate takes an array of texts rather than a key: with French current, six items give
		// the second one, while a two-item array is too short and yields the error text.
		Assert.Equal("b", Localization.Translate(new[] { "a", "b", "c", "d", "e", "f" }));
		Assert.Equal("ARRAY ERROR", Localization.Translate(new[] { "a", "b" }));
	}

	[Fact]
	public void LanguageIsSavedOrSystemAndThePickerChangesIt()
	{
		// No preference is saved yet, so the language comes from the system language, with Polish
		// mapped to pl.
		Application.systemLanguage = SystemLanguage.Polish;
		Assert.Equal("pl", Localization.language);
		PlayerPrefs.SetString("Language", "it");
		// The resolved language is cached in a private static. Clearing it by reflection makes the
		// next read resolve again, and this time the saved preference wins over the system
		// language.
		typeof(Localization).GetField("_language", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, "");
		Assert.Equal("it", Localization.language);

		LaunchChecked();
		Assert.Equal("Questo gioco non è installato nel tuo computer\nDesideri installarlo?", Text("State"));
		// A pick switches the current language, saves it under the same preference key, re-renders
		// the status text and closes the picker.
		Click("Language");
		Assert.True(Shown("LanguagesPopup"));
		Click("fr");
		Assert.Equal("fr", Localization.language);
		Assert.Equal("fr", PlayerPrefs.GetString("Language"));
		Assert.Equal("Ce jeu n'est pas installé sur votre ordinateur\nSouhaitez vous l'installer ?", Text("State"));
		Assert.False(Shown("LanguagesPopup"));

		// Giving a picker button an unknown code tests the rejection path: the click only logs a
		// warning, leaves both language and preference at fr, and still closes the popup.
		Find("LanguagesPopup/pt").GetComponent<LanguageButton>().language = "xx";
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// The warning goes to standard output, so it is captured in a StringWriter; the finally
		// block restores the console even if a click throws.
		Console.SetOut(log);
		try
		{
			Click("Language");
			Click("pt");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("Warning: Trying to stablish an invalid language", log.ToString());
		Assert.Equal("fr", Localization.language);
		Assert.Equal("fr", PlayerPrefs.GetString("Language"));
		Assert.False(Shown("LanguagesPopup"));

		// The web base stays unreachable from here on, so after a restart, a language change and
		// an F3 press with one frame to take effect, both checks must still settle at NoConnexion.
		Environment.SetEnvironmentVariable("STUB_WEB_BASE", "http://127.0.0.1:1");
		Restart();
		LaunchChecked();
		Click("Language");
		Click("it");
		Keyboard.current.Press(Keyboard.current.f3Key);
		Frames(1);
		LaunchChecked();
		Assert.Equal(KolossusVersionManager.State.NoConnexion, kolossus.state);
		Assert.Equal(UpdaterManager.State.NoConnexion, game.state);
	}
}

public class CheckTests : LauncherTest
{
	[Fact]
	public void LauncherCheckFollowsItsOnlineData()
	{
		// Raising the served launcher version gives Obsolete without disabling anything: the
		// self-updater popup shows, and its button opens the download page from the launcher data.
		Edit(LauncherFile, "\"curVerNum\": \"1.0.0\"", "\"curVerNum\": \"1.2.0\"");
		LaunchChecked();
		Assert.Equal(KolossusVersionManager.State.Obsolete, kolossus.state);
		Assert.False(KolossusVersionManager.launcherDisabled);
		Assert.True(Shown("SelfUpdaterUI"));
		Assert.Equal(Translations.KolossusUpdaterTexts.Instance.GetRow("kolossusSelfUpdater")._en, Text("SelfUpdaterUI/Title"));
		Assert.Equal("There is a newer version of Kolossus.", Text("SelfUpdaterUI/Text"));
		Click("updateKolossus");
		Assert.Equal("https://www.launcher.example/kolossus/download.html", Application.lastOpenedURL);

		// Mode 1 makes the launcher read versions from the sheet instead: the JSON still says
		// 1.2.0, but the expected online version is the sheet's edited 1.1.0.
		Write(ModeFile, "1");
		Edit(SheetFile, "curVerNum.lin,1.0.0,", "curVerNum.lin,1.1.0,");
		Restart();
		LaunchChecked();
		Assert.Equal(1, KolossusVersionManager.basicMode);
		Assert.Equal("1.1.0", kolossus.onlineVersion.niceNumber());
		Assert.Equal(KolossusVersionManager.State.Obsolete, kolossus.state);

		Write(ModeFile, "0");
		// Adding 1.0.0 to the served unsupported list must give Unsupported and disable the
		// launcher. A disabled launcher keeps the game check at Connecting, as the theory in
		// RulesTests asserts, so the wait is on the launcher state alone.
		Edit(LauncherFile, "\"unsupVer\": \"0.9.0\"", "\"unsupVer\": \"0.9.0;1.0.0\"");
		Restart();
		RunUntil(() => kolossus.state == KolossusVersionManager.State.Unsupported);
		Assert.True(KolossusVersionManager.launcherDisabled);
		Frames(2);
		Assert.Equal("Please update Kolossus", Text("State"));

		// With no server reachable, both checks end at NoConnexion and the status text shows the
		// connection error.
		Environment.SetEnvironmentVariable("STUB_WEB_BASE", "http://127.0.0.1:1");
		Restart();
		RunUntil(() => kolossus.state == KolossusVersionManager.State.NoConnexion && game.state == UpdaterManager.State.NoConnexion);
		Assert.Equal("Impossible to establish a connection to the Internet", Text("State"));
	}

	[Fact]
	public void GameCheckFollowsItsOnlineDataAndInstalledVersion()
	{
		// The installed version is compared with the online 4.1.2: none gives Uninstalled, 4.1.0
		// gives Obsolete, 4.1.2 gives Updated and 4.2.0 gives Beta, each with its own status text.
		LaunchChecked();
		Assert.Equal(UpdaterManager.State.Uninstalled, game.state);
		Assert.Equal("This game isn't installed in your computer\nDo you wish to install it?", Text("State"));
		Assert.True(Shown("install"));

		Install("IFSCL", "4.1.0");
		Restart();
		LaunchChecked();
		Assert.Equal(UpdaterManager.State.Obsolete, game.state);
		Assert.Equal("You're not running the latest version\nCurrent: 4.1.0 → Latest: 4.1.2", Text("State"));
		Assert.True(Shown("update"));
		Install("IFSCL", "4.1.2");
		Restart();
		LaunchChecked();
		Assert.Equal(UpdaterManager.State.Updated, game.state);
		Assert.Equal("Your game is updated to the latest version\nInstalled version: 4.1.2", Text("State"));
		Install("IFSCL", "4.2.0");
		Restart();
		LaunchChecked();
		Assert.Equal(UpdaterManager.State.Beta, game.state);
		Assert.Equal("Your version (4.2.0) is newer than the latest available (4.1.2).", Text("State"));
		// The folder is deleted so that the remaining cases start uninstalled.
		Directory.Delete(GameDir(), true);

		// An empty download URL in the games file makes the game Unavailable and hides the install
		// button.
		Edit(GamesFile, "\"URL\": \"https://files.launcher.example/IFSCL_4.1.2.zip\"", "\"URL\": \"\"");
		Restart();
		LaunchChecked();
		Assert.Equal(UpdaterManager.State.Unavailable, game.state);
		Assert.Equal(Localization.getUpdaterManager("unavailableAll"), Text("State"));
		Assert.False(Shown("install"));

		// Without the games file the request gets a 404, which is kept as errorCode. The online
		// version then comes from the sheet, edited here to 4.1.5, so the game is still offered as
		// Uninstalled.
		File.Delete(Path.Combine(www, GamesFile));
		Edit(SheetFile, ",4.1.2,", ",4.1.5,");
		Restart();
		LaunchChecked();
		Assert.Equal("HTTP 404/NotFound", game.errorCode);
		Assert.Equal("4.1.5", game.onlineVersion.niceNumber());
		Assert.Equal(UpdaterManager.State.Uninstalled, game.state);

		// In mode 1, a sheet with no column for the selected game yields UnavPerms and the channel
		// message.
		Write(ModeFile, "1");
		Write(SheetFile, "0ID,Kolossus,LyokoConquerors\ncurVerNum.lin,1.0.0,2.0.1\nunsupVer.lin,0.9.0,\nURL.lin,,https://files.launcher.example/LyokoConquerors_2.0.1.zip\n");
		Restart();
		LaunchChecked();
		Assert.Equal(UpdaterManager.State.UnavPerms, game.state);
		Assert.StartsWith("This game is not available through this channel", Text("State"));
	}
}

public class InstallTests : LauncherTest
{
	[Fact]
	public void InstallAsksThePasswordAndStopsWhenTheDiskIsFull()
	{
		// The archive is password protected and holds an executable, a folder entry and one file
		// under SaLoc. The install must ask for the password and reject a wrong one with an error
		// line. After the right one, it must extract the files and delete the downloaded zip.
		WriteZip(Files + "IFSCL_4.1.2.zip", "kadic", ("IFSCL.x86_64", "#!/bin/sh\n"), ("IFSCL" + SaLoc + "/", ""), ("IFSCL" + SaLoc + "jjntJ o{a", "4\n1\n2"));
		LaunchChecked();
		Click("install");
		RunUntil(() => Shown("PasswordPopup"));
		Assert.Equal("PASSWORD REQUIRED", Text("PasswordPopup/Title"));
		Assert.False(Shown("PasswordPopup/Error"));
		Find("password").GetComponent<TMP_InputField>().text = "wrong";
		Click("passwordCheck");
		RunUntil(() => Shown("PasswordPopup/Error"));
		Assert.Equal("Password mismatch", Text("PasswordPopup/Error"));
		Find("password").GetComponent<TMP_InputField>().text = "kadic";
		Click("passwordCheck");
		RunUntil(() => game.state == UpdaterManager.State.Downloaded && game.currentVersion.niceNumber() == "4.1.2");
		Assert.Equal("Installation finished", Text("State"));
		Assert.True(File.Exists(GameDir() + "/IFSCL.x86_64"));
		Assert.False(File.Exists(game.zipPath));

		Directory.Delete(GameDir(), true);
		// 1L << 30 is 1 GiB, so the served file is always larger than the free space reported for
		// the game drive. The download stops at the space check with a dialog that offers a retry,
		// and cancelling leaves the game in Error.
		using (FileStream big = File.Create(Path.Combine(www, Files + "Big.zip")))
		{
			big.SetLength(UpdaterManager.gameDrive.AvailableFreeSpace + (1L << 30));
		}
		Edit(GamesFile, "IFSCL_4.1.2.zip", "Big.zip");
		Restart();
		LaunchChecked();
		Click("install");
		RunUntil(() => Shown("DialogPopup"));
		Assert.Equal("Not enough space", Text("DialogPopup/Title"));
		Assert.StartsWith("There isn't enough space as to download the game.", Text("DialogPopup/Text"));
		Assert.Contains("Please free at least", Text("DialogPopup/Text"));
		Assert.True(Shown("Buttons/tryAgain"));
		Click("cancel");
		RunUntil(() => game.state == UpdaterManager.State.Error);
		Assert.False(Shown("DialogPopup"));
		Assert.Equal("An error has occurred during the download\nNot enough space", Text("State"));

		Install("IFSCL", "4.1.0");
		Edit(GamesFile, "Big.zip", "IFSCL_4.1.2.zip");
		Restart();
		LaunchChecked();
		Click("update");
		RunUntil(() => Shown("PasswordPopup"));
		// Swapping the private cached drive for /proc lets the download pass, while the assertions
		// expect the later install space check to find too little room.
		typeof(UpdaterManager).GetField("_gameDrive", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new DriveInfo("/proc"));
		Find("password").GetComponent<TMP_InputField>().text = "kadic";
		Click("passwordCheck");
		RunUntil(() => Shown("DialogPopup"));
		Assert.StartsWith("There isn't enough space as to install the game.", Text("DialogPopup/Text"));
		// After cancelling, the previous install is untouched: the file under SaLoc keeps its old
		// content and no _old folder remains.
		Click("cancel");
		RunUntil(() => game.state == UpdaterManager.State.Error);
		Assert.Equal("4\n1\n0", File.ReadAllText(GameDir() + "/IFSCL" + SaLoc + "jjntJ o{a"));
		Assert.False(Directory.Exists(GameDir() + "_old"));
	}

	[Fact]
	public void CancelledDownloadKeepsThePreviousInstall()
	{
		Install("IFSCL", "4.1.0");
		LaunchChecked();
		Click("update");
		Assert.Equal(UpdaterManager.State.Downloading, game.state);
		// Cancelling needs a confirmation. After 2.5 seconds of frames, the state, version and
		// files must be as they were before the update, with no executable extracted and the
		// partial zip gone.
		Click("cancelTask");
		Assert.StartsWith("All downloaded data will be lost.", Text("DialogPopup/Text"));
		Click("yes");
		Stopwatch clock = Stopwatch.StartNew();
		RunUntil(() => clock.Elapsed.TotalSeconds > 2.5);
		Assert.Equal(UpdaterManager.State.Obsolete, game.state);
		Assert.Equal("4.1.0", game.currentVersion.niceNumber());
		Assert.Equal("4\n1\n0", File.ReadAllText(GameDir() + "/IFSCL" + SaLoc + "jjntJ o{a"));
		Assert.False(File.Exists(GameDir() + "/IFSCL.x86_64"));
		Assert.False(File.Exists(game.zipPath));
	}

	[Fact]
	public void UninstallRemovesTheGame()
	{
		Install("IFSCL", "4.1.2");
		LaunchChecked();
		// Uninstall asks for confirmation first. After yes, the folder is removed and the check
		// reruns, so the wait also needs checkDone before the buttons are read.
		Click("uninstall");
		Assert.Equal("UNINSTALL", Text("DialogPopup/Title"));
		Assert.Equal("Are you sure you want to uninstall this game data files?", Text("DialogPopup/Text"));
		Click("yes");
		RunUntil(() => game.state == UpdaterManager.State.Uninstalled && game.checkDone);
		Assert.False(Directory.Exists(GameDir()));
		Assert.True(Shown("install"));
		Assert.False(Shown("play"));
	}

	[Fact]
	public void PlayStartsTheGame()
	{
		Install("IFSCL", "4.1.2");
		// The executable is replaced by a shell script that creates a marker file next to itself,
		// and chmod makes it runnable, so the marker appearing proves that Play started this file.
		File.WriteAllText(GameDir() + "/IFSCL.x86_64", "#!/bin/sh\ntouch \"$(dirname \"$0\")/played\"\n");
		Process.Start("/bin/chmod", "775 \"" + GameDir() + "/IFSCL.x86_64\"").WaitForExit();
		LaunchChecked();
		Click("play");
		RunUntil(() => File.Exists(GameDir() + "/played"), 5);
	}

	[Fact]
	public void PluginsPathComesFromTheInstalledGame()
	{
		Install("IFSCL", "4.1.2");
		LaunchChecked();
		// Without the plugins file, the path is empty.
		Assert.Equal("", game.GetPluginsPath());
		// The bracketed placeholder is expected to become the user profile folder, with the
		// written folder and a fixed file name after it; the test waits for the value instead of
		// reading it right after LaunchChecked.
		File.WriteAllText(GameDir() + "/IFSCL" + SaLoc + "jjntL o{a", "[UserProfile]/LyokoAPI/\n");
		Restart();
		LaunchChecked();
		RunUntil(() => game.GetPluginsPath() != "", 5);
		Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "/LyokoAPI/LyokoAPI_UserFile", game.GetPluginsPath());
	}
}

public class SessionTests : LauncherTest
{
	[Fact]
	public void SwitchingGameChecksTheOtherGameUnlessDownloading()
	{
		// Clicking the other tab switches to that game and checks it. F3 with one frame switches
		// back to the default game, which is checked again.
		LaunchChecked();
		Click("LyokoConquerors");
		Assert.Equal(Game.LyokoConquerors, game.gameName);
		RunUntil(() => game.state == UpdaterManager.State.Uninstalled && game.onlineVersion.niceNumber() == "2.0.1");
		Keyboard.current.Press(Keyboard.current.f3Key);
		Frames(1);
		Assert.Equal(Game.IFSCL, game.gameName);
		RunUntil(() => game.state == UpdaterManager.State.Uninstalled && game.onlineVersion.niceNumber() == "4.1.2");

		// Once a download runs, the other tab is disabled, and F3 neither switches the game nor
		// stops the download.
		Click("install");
		Assert.False(Find("Tabs/LyokoConquerors").GetComponent<Button>().interactable);
		Keyboard.current.Press(Keyboard.current.f3Key);
		Frames(1);
		Assert.Equal(Game.IFSCL, game.gameName);
		Assert.Equal(UpdaterManager.State.Downloading, game.state);
	}

	[Fact]
	public void RichPresenceFollowsADownload()
	{
		LaunchChecked();
		// The listener records details and state on each progress update, and the set keeps each
		// distinct pair once; after the install both fields are cleared, so details reads null.
		HashSet<string> seen = new HashSet<string>();
		game.updateDownloadDataCallback.AddListener(() => seen.Add(DiscordClient.details + "|" + DiscordClient.state));
		Click("install");
		RunUntil(() => game.state == UpdaterManager.State.Downloaded);
		Assert.Contains("Downloading IFSCL|0% completed", seen);
		Assert.Contains("Downloading IFSCL|100% completed", seen);
		Assert.Contains("Installing IFSCL|0% completed", seen);
		Assert.Null(DiscordClient.details);
	}

	[Fact]
	public void RefreshRerunsTheChecksAndCloseWaitsForDownloads()
	{
		// The base is saved so it can be restored mid-test. With it unreachable, the launch ends
		// in NoConnexion and the window may close.
		string online = Environment.GetEnvironmentVariable("STUB_WEB_BASE");
		Environment.SetEnvironmentVariable("STUB_WEB_BASE", "http://127.0.0.1:1");
		LaunchChecked();
		Assert.Equal(UpdaterManager.State.NoConnexion, game.state);
		Assert.True(WindowManager.CheckCanClose());
		Environment.SetEnvironmentVariable("STUB_WEB_BASE", online);
		// Refresh is clicked only once it is shown and the launcher check is idle; with the base
		// restored, both checks succeed.
		RunUntil(() => Shown("refresh") && !kolossus.checking);
		Click("refresh");
		LaunchChecked();
		Assert.Equal("This game isn't installed in your computer\nDo you wish to install it?", Text("State"));
		Assert.Equal(KolossusVersionManager.State.Updated, kolossus.state);

		// During a download the window may not close, and a refresh leaves the download running.
		Click("install");
		Assert.False(WindowManager.CheckCanClose());
		WindowManager.CallRefresh();
		Assert.Equal(UpdaterManager.State.Downloading, game.state);
	}
}
