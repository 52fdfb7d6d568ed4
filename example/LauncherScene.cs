/*
 * Wires one UpdaterManager's panel, its options carousel, a language button and the four popups,
 * connecting each button's onClick to the method it triggers. The helpers name every object, so
 * the console driver can find buttons and fields by those names. Labelled buttons get a Label
 * child that holds their text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the launcher's scene as a scene load does: every object is made under an inactive root,
/// its fields are set, then the root is activated, which runs Awake in hierarchy order.
/// </summary>
public static class LauncherScene
{
	public static GameObject Build()
	{
		GameObject root = new GameObject("Launcher");
		// The root stays inactive until the end, so no Awake runs before the fields it reads are
		// set; UpdaterStateText and SelfUpdaterUI subscribe to their managers in Awake.
		root.SetActive(false);
		Transform r = root.transform;

		// This comes first in the hierarchy, ahead of SelfUpdaterUI, whose Awake reads
		// KolossusVersionManager.instance.
		KolossusVersionManager kolossus = Add<KolossusVersionManager>("KolossusVersionManager", r);
		Add<DiscordRichPresence>("DiscordRichPresence", r);

		UpdaterManager game = Add<UpdaterManager>("Game", r);
		Transform g = game.transform;
		game.gameSwitchTabs = Add<GameTabController>("Tabs", g);
		game.titleImage = Add<Image>("Title", g);
		game.iconImage = Add<Image>("Icon", g);
		game.gameDescription = Add<TMP_Text>("Description", g);
		UpdaterStateText state = Add<UpdaterStateText>("State", g);
		state.manager = game;
		// The text sits on the State object itself, not on a child.
		state.text = state.gameObject.AddComponent<TMP_Text>();
		game.progressBar = Add<Image>("Progress", g);
		game.loadIcon = Add<Image>("Loading", g);
		game.trailerButton = Add<TrailerButton>("trailer", g);
		game.trailerButton.manager = game;
		// The trailer button keeps the Image that TrailerButton requires, which AddButton reuses,
		// and it gets a Label child.
		AddButton(game.trailerButton.gameObject, game.trailerButton.Open);
		game.refreshButton = AddButton(Make("refresh", g), game.UpdateInternet);
		game.playButton = AddButton(Make("play", g), game.Play);
		OptionsCarrousel options = Add<OptionsCarrousel>("Options", g);
		Transform o = options.transform;
		// The arrow buttons get no Label child.
		options.previous = AddButton(Make("previous", o), delegate { options.Step(-1); }, false);
		// Install, update and repair share the same click action, game.StateDownloading.
		options.options = new Button[5]
		{
			AddButton(Make("install", o), game.StateDownloading),
			AddButton(Make("update", o), game.StateDownloading),
			AddButton(Make("repair", o), game.StateDownloading),
			AddButton(Make("uninstall", o), game.Uninstall),
			AddButton(Make("cancelTask", o), game.Cancel)
		};
		options.next = AddButton(Make("next", o), delegate { options.Step(1); }, false);
		game.optionsCarrousel = options;
		// PopupsManager.Languages is read only on click, after the Awake of Popups has set the
		// instance.
		AddButton(Make("Language", r), delegate { PopupsManager.Languages.Show(); }, false);

		PopupsManager popups = Add<PopupsManager>("Popups", r);
		Transform p = popups.transform;

		LanguagesPopup languages = Popup<LanguagesPopup>("LanguagesPopup", p);
		languages.title = Add<TMP_Text>("Title", languages.transform);
		// One unlabelled button per Localization language, named after the language and calling
		// its LanguageButton's Clicked.
		foreach (string language in Localization.languages)
		{
			LanguageButton flag = Add<LanguageButton>(language, languages.transform);
			flag.language = language;
			AddButton(flag.gameObject, flag.Clicked, false);
		}
		languages.backButton = AddButton(Make("languagesBack", languages.transform), languages.Cancel);
		popups.languages = languages;

		DialogPopup dialog = Popup<DialogPopup>("DialogPopup", p);
		dialog.title = Add<TMP_Text>("Title", dialog.transform);
		dialog.text = Add<TMP_Text>("Text", dialog.transform);
		dialog.buttonsParent = Make("Buttons", dialog.transform).transform;
		// The dialog's close button calls Cancel, so closing a free-space dialog still runs its
		// action.
		AddButton(Make("closeDialog", dialog.transform), dialog.Cancel, false);
		popups.dialog = dialog;

		PasswordPopup password = Popup<PasswordPopup>("PasswordPopup", p);
		password.title = Add<TMP_Text>("Title", password.transform);
		password.error = Add<TMP_Text>("Error", password.transform);
		// It is named password, which is the name the console's type command matches.
		password.input = Add<TMP_InputField>("password", password.transform);
		password.checkButton = AddButton(Make("passwordCheck", password.transform), password.Check);
		password.cancelButton = AddButton(Make("passwordCancel", password.transform), password.Cancel);
		popups.password = password;

		SelfUpdaterUI selfUpdater = Popup<SelfUpdaterUI>("SelfUpdaterUI", p);
		selfUpdater.title = Add<TMP_Text>("Title", selfUpdater.transform);
		selfUpdater.text = Add<TMP_Text>("Text", selfUpdater.transform);
		selfUpdater.progressBar = Add<Image>("Progress", selfUpdater.transform);
		// Update calls kolossus.StartDownload, and close only hides the popup.
		selfUpdater.updateButton = AddButton(Make("updateKolossus", selfUpdater.transform), kolossus.StartDownload);
		selfUpdater.closeButton = AddButton(Make("closeUpdater", selfUpdater.transform), delegate { selfUpdater.gameObject.SetActive(false); });
		popups.selfUpdater = selfUpdater;

		root.SetActive(true);
		return root;
	}

	private static GameObject Make(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		return go;
	}

	private static T Add<T>(string name, Transform parent) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Closed popups start inactive.
	/// </summary>
	private static T Popup<T>(string name, Transform parent) where T : Component
	{
		T popup = Add<T>(name, parent);
		// The popup is deactivated under a root that is still inactive, so its Awake waits until
		// the popup is first shown.
		popup.gameObject.SetActive(false);
		return popup;
	}

	private static Button AddButton(GameObject go, UnityAction onClick, bool labelled = true)
	{
		// An existing Image, such as TrailerButton's, is reused; otherwise one is added for the
		// Button.
		if (go.GetComponent<Image>() == null)
		{
			go.AddComponent<Image>();
		}
		Button button = go.AddComponent<Button>();
		button.onClick.AddListener(onClick);
		if (labelled)
		{
			// The Label child is what the popups' GetComponentInChildren lookups fill.
			Add<TMP_Text>("Label", go.transform);
		}
		return button;
	}
}
