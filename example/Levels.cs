// The levels Logo, Menu and Game, built in code: Unity keeps them in scene files, which are not
// written here. Each holds what the game's scripts look up and what their public fields need.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host.loadLevel runs each builder with Host.m_isLoading set, so AddComponent and SetActive wake
/// nothing during the build. awakeTree then calls Awake, once every field assigned here is in
/// place. Objects hidden here are skipped by awakeTree and wake when first shown.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Must run before Host.start. loadLevel indexes the dictionary by name, so an unregistered
	/// name throws KeyNotFoundException. Registering a name again replaces its builder.
	/// </summary>
	public static void register() {
		Host.registerLevel("Logo", buildLogo);
		Host.registerLevel("Menu", buildMenu);
		Host.registerLevel("Game", buildGame);
	}

	private static void buildLogo() {
		child(null, "Logo").AddComponent<cLogo>();
	}

	/// <summary>
	/// Both menu behaviours share the Menu root that every button targets. SendMessage tries each
	/// component and skips those without the named method, so a button reaches whichever behaviour
	/// defines it.
	/// </summary>
	private static void buildMenu() {
		GameObject menu = child(null, "Menu");
		cMainMenu mainMenu = menu.AddComponent<cMainMenu>();
		cChampionshipMenu champMenu = menu.AddComponent<cChampionshipMenu>();

		// In eMENU order.
		mainMenu.m_menus = Array.ConvertAll(new string[]{"Main", "Single", "Help", "ChampSelectTeam", "Champ"},
			name => child(menu.transform, name));
		buttons(menu, "Main", "onSingle", "onChampionship", "onHelp", "onExit");
		teamSlider(menu, "Single/Center/Win/SelectTeam1");
		teamSlider(menu, "Single/Center/Win/SelectTeam2");
		buttons(menu, "Single", "onSingleBack", "onSingleContinue");
		buttons(menu, "Help", "onHelpOk");
		teamSlider(menu, "ChampSelectTeam/Center/Win/SelectTeam1");
		buttons(menu, "ChampSelectTeam", "onChampSelectTeam_Back", "onChampSelectTeam_Contionue");

		// Four groups of six make 24 flag sprites and 24 count labels; the labels start with null
		// text.
		foreach(string group in new string[]{"A", "B", "C", "D"}) {
			for(int i=1; i<=6; i++) {
				sprite(menu, "Champ/" + group + "/flag" + i);
				child(menu.transform, "Champ/" + group + "/count" + i).AddComponent<UILabel>();
			}
		}
		// The knockout slots halve each round: 8, then 4, then 2.
		for(int i=1; i<=8; i++) sprite(menu, "Champ/quad_final/flag" + i);
		for(int i=1; i<=4; i++) sprite(menu, "Champ/half_final/flag" + i);
		for(int i=1; i<=2; i++) sprite(menu, "Champ/final/flag" + i);
		buttons(menu, "Champ", "onStartRound", "onNewChampionship", "onChampSelectTeam_Back");
		champMenu.m_windowRoot = child(menu.transform, "Champ");

		// The windows sit directly under Menu and start hidden, and their buttons still target
		// Menu itself.
		champMenu.m_windowNewGame = window(menu, "NewGame", "onStartNewGameOk", "onStartNewGameCancel");
		champMenu.m_windowGameOver = window(menu, "GameOver", "onGameOver");
		champMenu.m_windowChampDone = window(menu, "ChampDone", "onChampDone");

		GameObject timeSlider = child(menu.transform, "TimeSlider");
		child(timeSlider.transform, "Center/Win/Slider").AddComponent<UISlider>();
		child(timeSlider.transform, "Center/Win/Time").AddComponent<UILabel>();
		timeSlider.AddComponent<cTimeSlider>();
		mainMenu.m_timeSlider = timeSlider;
	}

	/// <summary>
	/// One Sphere is shared by InGameState, Area and Camera_Game.
	/// </summary>
	private static void buildGame() {
		GameObject game = child(null, "Game");
		InGameState inGame = game.AddComponent<InGameState>();
		inGame.scorerTime = game.AddComponent<cMatchTimer>();
		Sphere sphere = child(null, "Sphere").AddComponent<Sphere>();
		inGame.sphere = sphere;

		GameObject player = child(null, "Player");
		player.AddComponent<Player>();
		player.AddComponent<Collider>();
		player.transform.position = new Vector3(0, 0, -10);

		GameObject area = child(null, "Area");
		area.AddComponent<Area>().sphere = sphere;
		// A trigger overlaps another box when, on each axis, twice the centre distance is at most
		// the sum of the two sizes. Against the player's default 1x1x1 box, that means within 3.5
		// on x and z and 2.5 on y of (0, 0, 12). The player starts 22 away on z, so no
		// OnTriggerEnter is sent until it moves in.
		Collider zone = area.AddComponent<Collider>();
		zone.isTrigger = true;
		zone.size = new Vector3(6, 4, 6);
		area.transform.position = new Vector3(0, 0, 12);

		Camera_Game camera = child(null, "Camera").AddComponent<Camera_Game>();
		camera.sphere = sphere;
		camera.targetOffsetPos = new Vector3(0, 6, -12);

		GameObject uiObject = child(null, "UI");
		cGameUI ui = uiObject.AddComponent<cGameUI>();
		ui.m_timeLabel = child(uiObject.transform, "Time").AddComponent<UILabel>();
		ui.m_scoreTeam1 = child(uiObject.transform, "Score1").AddComponent<UILabel>();
		ui.m_scoreTeam2 = child(uiObject.transform, "Score2").AddComponent<UILabel>();
		ui.m_flagTeam1 = sprite(uiObject, "Flag1");
		ui.m_flagTeam2 = sprite(uiObject, "Flag2");
		ui.m_winPause = window(uiObject, "Pause", "onResume", "onRestart", "onMainMenu");
		ui.m_winStats = window(uiObject, "Stats", "onReplay", "onGameDone");
		foreach(string name in new string[]{"t_victory", "t_Fail", "t_Draw", "flag1", "flag2"})
			sprite(uiObject, "Stats/Center/Win/" + name);
		child(uiObject.transform, "Stats/Center/Win/Label_count").AddComponent<UILabel>();
		ui.m_message = child(uiObject.transform, "MessagePanel/Message").AddComponent<UILabel>();
		// The panel is found again rather than remade, and hiding it hides its Message label as
		// well.
		child(uiObject.transform, "MessagePanel").SetActive(false);
		ui.m_throwMessage = sprite(uiObject, "ThrowHint").gameObject;
		ui.m_messGoal = banner(uiObject, "Goal");
		ui.m_messTrowIn = banner(uiObject, "ThrowIn");
		ui.m_fade = sprite(uiObject, "Fade").gameObject.AddComponent<cFade>();

		GameObject scoreHUD = child(null, "ScoreHUD");
		scoreHUD.AddComponent<ScoreHUD>();
		child(scoreHUD.transform, "Text").AddComponent<Text>();
		GameObject timeHUD = child(null, "ScorerTimeHUD");
		timeHUD.AddComponent<ScorerTimeHUD>();
		timeHUD.AddComponent<Text>();
	}

	// The object at path below parent (a root object when parent is null), made where missing.
	private static GameObject child(Transform parent, string path) {
		GameObject found = null;
		foreach(string name in path.Split('/')) {
			Transform t = parent == null ? null : parent.Find(name);
			if(t == null) {
				found = new GameObject();
				found.name = name;
				found.transform.parent = parent;
			}
			else found = t.gameObject;
			parent = found.transform;
		}
		return found;
	}

	// A placeholder sprite named after its object.
	private static UISprite sprite(GameObject root, string path) {
		UISprite res = child(root.transform, path).AddComponent<UISprite>();
		res.spriteName = res.gameObject.name;
		return res;
	}

	private static GameObject banner(GameObject root, string path) {
		GameObject res = sprite(root, path).gameObject;
		res.AddComponent<cSelfDeactivate>();
		res.SetActive(false);
		return res;
	}

	// Buttons named after the function they send to target, each with that name as its caption.
	private static void buttons(GameObject target, string path, params string[] functions) {
		foreach(string function in functions) {
			GameObject obj = child(target.transform, path + "/" + function);
			UIButtonMessage button = obj.AddComponent<UIButtonMessage>();
			button.target = target;
			button.functionName = function;
			obj.AddComponent<UILabel>().text = function;
		}
	}

	// A window below target with its buttons, hidden at first.
	private static GameObject window(GameObject target, string name, params string[] functions) {
		GameObject res = child(target.transform, name);
		buttons(target, name, functions);
		res.SetActive(false);
		return res;
	}

	/// <summary>
	/// flag0 to flag10 make 11 sprites.
	/// </summary>
	private static void teamSlider(GameObject menu, string path) {
		GameObject slider = child(menu.transform, path);
		child(slider.transform, "Butt_left");
		child(slider.transform, "Butt_right");
		for(int i=0; i<=10; i++) sprite(slider, "flags/flag" + i);
	}
}
