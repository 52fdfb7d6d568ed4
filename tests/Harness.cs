using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Ionic.Zip;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One launcher per test: a fresh folder holding Launcher_Data and a copy of stubs/www served on a free
/// port. Arrange the served data (Write) and installed games (Install), then Launch() builds the scene.
/// </summary>
public abstract class LauncherTest : IDisposable
{
	public const string GamesFile = "api.launcher.example/public/kolossus";
	public const string LauncherFile = "api.updates.example/public/kolossus";
	public const string ModeFile = "drive.google.com/uc";
	public const string SheetFile = "docs.google.com/spreadsheets/d/2AOtI906Toe393N-9Oy4UUtNhxJO4L328p0y9yQm7mqd/export";
	public const string Files = "files.launcher.example/";
	public const string SaLoc = "QO{a}1lxdl$hGr>BwiOzx5";

	protected readonly string temp = Path.Combine(Path.GetTempPath(), "launcher-test-" + Guid.NewGuid().ToString("N"));
	protected readonly string www;
	private readonly StubWebServer server;
	protected GameObject root;
	protected UpdaterManager game;
	protected KolossusVersionManager kolossus;

	protected LauncherTest()
	{
		string repo = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(repo, "Launcher.csproj")))
		{
			repo = Path.GetDirectoryName(repo.TrimEnd('/'));
		}
		www = Path.Combine(temp, "www");
		foreach (string file in Directory.GetFiles(Path.Combine(repo, "stubs", "www"), "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(www, Path.GetRelativePath(Path.Combine(repo, "stubs", "www"), file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		server = StubWebServer.Start(www, 0);
		Environment.SetEnvironmentVariable("STUB_WEB_BASE", "http://127.0.0.1:" + server.port);
		ResetStatics();
	}

	private void ResetStatics()
	{
		Application.dataPath = Path.Combine(temp, "Launcher_Data");
		Application.version = "1.0.0";
		Application.systemLanguage = SystemLanguage.English;
		Application.lastOpenedURL = null;
		KolossusVersionManager.basicMode = -1;
		KolossusVersionManager.launcherDisabled = false;
		typeof(UpdaterManager).GetField("_gameDrive", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(Localization).GetField("_language", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
		DiscordClient.details = DiscordClient.state = null;
	}

	public void Dispose()
	{
		Engine.Reset();
		server.Stop();
		Environment.SetEnvironmentVariable("STUB_WEB_BASE", null);
		try
		{
			Directory.Delete(temp, true);
		}
		catch (IOException)
		{
		}
	}

	/// <summary>
	/// Where a game installs: &lt;temp&gt;/app/&lt;game&gt;.
	/// </summary>
	protected string GameDir(string name = "IFSCL")
	{
		return Path.Combine(temp, "app", name);
	}

	protected void Write(string servedPath, string text)
	{
		File.WriteAllText(Path.Combine(www, servedPath), text);
	}

	protected void Edit(string servedPath, string from, string to)
	{
		string text = File.ReadAllText(Path.Combine(www, servedPath));
		Assert.Contains(from, text);
		Write(servedPath, text.Replace(from, to));
	}

	/// <summary>
	/// Puts an installed game on disk: its data folder and the version file ("4.1.2" is written "4\n1\n2").
	/// </summary>
	protected void Install(string name, string version)
	{
		Directory.CreateDirectory(GameDir(name) + "/" + name + SaLoc);
		File.WriteAllText(GameDir(name) + "/" + name + SaLoc + "jjntJ o{a", version.Replace('.', '\n'));
	}

	/// <summary>
	/// Ends the running launcher and starts a new one on the same folder and served data, as after a quit.
	/// </summary>
	protected void Restart()
	{
		Engine.Reset();
		ResetStatics();
		Launch();
	}

	/// <summary>
	/// Writes a served zip of (entry name, text) pairs; entry names ending in "/" are folders.
	/// </summary>
	protected void WriteZip(string servedPath, string password, params (string name, string text)[] entries)
	{
		using (ZipFile zip = new ZipFile())
		{
			zip.Password = password;
			foreach ((string name, string text) in entries)
			{
				if (name.EndsWith("/"))
				{
					zip.AddDirectoryByName(name);
				}
				else
				{
					zip.AddEntry(name, text);
				}
			}
			zip.Save(Path.Combine(www, servedPath));
		}
	}

	protected void Launch()
	{
		root = LauncherScene.Build();
		game = root.transform.GetComponentInChildren<UpdaterManager>();
		kolossus = root.transform.GetComponentInChildren<KolossusVersionManager>();
	}

	/// <summary>
	/// Launches if needed and runs frames until both checks are over.
	/// </summary>
	protected void LaunchChecked()
	{
		if (root == null)
		{
			Launch();
		}
		RunUntil(() => kolossus.state != KolossusVersionManager.State.Connecting && game.state != UpdaterManager.State.Connecting && !kolossus.checking);
	}

	protected void RunUntil(Func<bool> condition, double timeoutSeconds = 10)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!condition())
		{
			if (clock.Elapsed.TotalSeconds > timeoutSeconds)
			{
				Assert.Fail("Timed out; game " + game?.state + " \"" + Text("State") + "\", launcher " + kolossus?.state);
			}
			Engine.RunFrame();
			Thread.Sleep(2);
		}
	}

	protected void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.RunFrame();
		}
	}

	/// <summary>
	/// Clicks the first active button of that name, as the example's host does.
	/// </summary>
	protected void Click(string name)
	{
		Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
		Assert.True(button != null, "no active button " + name);
		Assert.True(button.interactable, name + " is not clickable");
		button.onClick.Invoke();
	}

	/// <summary>
	/// The object at a path of names under the root, each found at any depth, inactive ones included: "DialogPopup/Text".
	/// </summary>
	protected GameObject Find(string path)
	{
		Transform t = root.transform;
		foreach (string name in path.Split('/'))
		{
			t = t.GetComponentsInChildren<Transform>(true).FirstOrDefault(c => c.name == name && c != t);
			Assert.True(t != null, "no object " + path);
		}
		return t.gameObject;
	}

	protected string Text(string path)
	{
		return root == null ? "" : Find(path).GetComponent<TMP_Text>().text;
	}

	protected bool Shown(string path)
	{
		return Find(path).activeInHierarchy;
	}
}
