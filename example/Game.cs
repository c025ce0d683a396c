// The host's part, which Unity plays for the game: builds the objects of each scene as the scene files
// would hold them, turns the player's actions into touches, keys, clicks and frames, reports the
// ball's contacts, and collects what a player would see. Program.cs reads the actions from standard
// input; the tests call Do.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Game {
	// Where the goal stands: its line at z 30.5, its mouth 7.4 wide around x 0 and 2.4 high.
	const float GoalLine = 30.5f;

	public readonly List<string> Seen = new List<string>();
	readonly Action<string> built;
	readonly HashSet<string> onScreen = new HashSet<string>();

	// prefsFile keeps PlayerPrefs between runs (null: in memory); built is called with each scene
	// once it is built, before its scripts start.
	public Game(string prefsFile = null, Action<string> built = null) {
		this.built = built;
		Engine.Reset();
		ChartBoostAndroid.cached = false;
		PlayerPrefs.Open(prefsFile);
		Screen.width = 1280;
		Screen.height = 720;
		Engine.Reported = what => Seen.Add(string.Format(CultureInfo.InvariantCulture, "{0,7:0.00}  {1}", Time.time, what.Replace("\n", "\\n")));
		Engine.Build = Build;
		Engine.Moved = Contacts;
		Engine.Load("MainMenu");
		Engine.Frame();
		Watch();
	}

	public bool Quit { get { return Engine.quit; } }

	// One action of DESIGN.md's list; each takes one frame, wait S takes S seconds of frames.
	public void Do(string action) {
		string[] words = action.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : string.Empty;
		int frames = 1;
		Action input = null;
		switch (words[0]) {
		case "touch": Input.Finger(TouchPhase.Began, Pixel(arg)); break;
		case "move": Input.Finger(TouchPhase.Moved, Pixel(arg)); break;
		case "release": Input.Finger(TouchPhase.Ended, Input.GetTouch(0).position); break;
		case "key": Input.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), arg)); break;
		case "click": input = () => Click(arg); break;
		case "type": input = () => Type(arg); break;
		case "wait": frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / 0.02f); break;
		default: return;
		}
		for (int i = 0; i < frames; i++) {
			Engine.Frame(input);
			Watch();
		}
	}

	static Vector2 Pixel(string xy) {
		string[] p = xy.Split(' ');
		return new Vector2(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture));
	}

	// The NGUI button sends its name to the scene's GUI script; the menu's "buttons_going" clip ends
	// in its LoadLevel event.
	void Click(string button) {
		GameObject gui = GameObject.Find("GUI");
		if (gui == null) return;
		if (button == "BtnSound") {
			UICheckbox box = GameObject.Find("soundBtn").GetComponent<UICheckbox>();
			box.isChecked = !box.isChecked;
		}
		gui.SendMessage(button);
		if (gui.animation.IsPlaying("buttons_going")) gui.SendMessage("LoadLevel");
	}

	// The name input takes the text and submits it to MainScript.EnterPlayerName.
	void Type(string text) {
		GameObject input = GameObject.Find("NameInput");
		if (input == null) return;
		input.GetComponent<UIInput>().text = text;
		GameObject.Find("MainScript").SendMessage("EnterPlayerName", text);
	}

	// The panels that the scripts show by moving them to the origin.
	void Watch() {
		foreach (string panel in new[] { "rateMenu", "tutorialPanel" }) {
			GameObject g = GameObject.Find(panel);
			bool shown = g != null && g.transform.localPosition.x == 0 && g.transform.localPosition.y == 0;
			if (shown ? onScreen.Add(panel) : onScreen.Remove(panel)) Engine.Report(panel + (shown ? " shown" : " hidden"));
		}
	}

	// A pickup gets OnTriggerEnter when the ball enters it; crossing the goal line inside the mouth
	// reaches the target's trigger and the goal post's collision at that point.
	void Contacts(Rigidbody ball, Vector3 from) {
		Vector3 to = ball.position;
		foreach (string pickup in new[] { "x2", "saniye" }) {
			GameObject p = GameObject.Find(pickup);
			if (p != null && Vector3.Distance(from, p.transform.position) >= 1 && Vector3.Distance(to, p.transform.position) < 1) {
				p.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
			}
		}
		if (from.z >= GoalLine || to.z < GoalLine) return;
		Vector3 at = Vector3.Lerp(from, to, (GoalLine - from.z) / (to.z - from.z));
		if (Mathf.Abs(at.x) > 3.7f || at.y < 0 || at.y > 2.4f) return;
		GameObject.Find("target").SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
		GameObject.Find("goalPost").SendMessage("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { point = at } } });
	}

	void Build(string scene) {
		if (scene == "MainMenu") MainMenu();
		if (scene == "FreeKick") FreeKick();
		if (built != null) built(scene);
	}

	static GameObject Add(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	// A blank placeholder for a texture or a sound.
	static T Art<T>(string name) where T : UnityEngine.Object, new() {
		return new T { name = name };
	}

	static GameObject Button(string name, GameObject parent) {
		GameObject button = Add(name, parent);
		Add("Label", button);
		Add("Background", button);
		return button;
	}

	static GameObject UiCamera(string name, bool on) {
		GameObject g = Add(name);
		g.camera.enabled = on;
		g.GetComponent<UICamera>().enabled = on;
		return g;
	}

	static void MainMenu() {
		Add("AdMobAndroidBanner").AddComponent<AdMobAndroidAdapter>();
		GameObject gui = Add("GUI");
		GuiMenuButton menu = gui.AddComponent<GuiMenuButton>();
		menu.soundBtn = Add("soundBtn", gui);
		menu.proObj = Add("proObj", gui);
		menu.proObj.GetComponent<UISprite>().enabled = false;
		menu.rateMenu = Add("rateMenu", gui, -1000);
		menu.wallKickBtn = Button("wallKickBtn", gui);
		menu.goalPostBtn = Button("goalPostBtn", gui);
	}

	// CamFollow and GoalTarget are added, and so started, before MainScript, whose Start resets the ball.
	static void FreeKick() {
		GameObject main = Add("MainScript");
		GameObject iconPlus = Add("iconPlus");
		GameObject iconCross = Add("iconCross");
		GameObject hedef = Add("hedef", null, 0, 0, GoalLine);
		GameObject hedef2 = Add("hedef2", null, 0, 0, GoalLine);
		GameObject mainContainer = Add("mainContainer");
		GameObject container = Add("container", mainContainer);
		GameObject ballStart = Add("ballStart", container, 0, 0.11f);
		GameObject camContainer = Add("camContainer", container);
		GameObject x2 = Add("x2", container, 0, 1.2f, 13);
		GameObject saniye = Add("saniye", container, 0, 1.2f, 13);
		GameObject ball = Add("Ball");
		Add("ball", ball);
		ball.AddComponent<PhysicFix>();

		CamFollow follow = Add("Main Camera").AddComponent<CamFollow>();
		follow.ball = ball.transform;
		follow.target = Add("camLook", null, 0, 1, GoalLine).transform;
		follow.start = Add("camStart", camContainer, 0, 1.8f, -5).transform;

		GameObject target = Add("target", null, 0, 1.2f, GoalLine);
		target.transform.localScale = new Vector3(0.74f, 1, 0.24f);
		GoalTarget goal = target.AddComponent<GoalTarget>();
		goal.mainScript = main;
		goal.hedef2 = hedef2;
		goal.iconPlus = iconPlus;
		goal.iconCross = iconCross;
		// The size that MainScript.Replay restores in TIME ATTACK.
		goal.boyut = 2;
		goal.targetTexture = Art<Texture>("target");
		goal.targetYellow = Art<Texture>("target_yellow");
		goal.targetRed = Art<Texture>("target_red");
		goal.targetBlue = Art<Texture>("target_blue");
		goal.yellowSound = Art<AudioClip>("yellow");
		goal.redSound = Art<AudioClip>("red");
		goal.blueSound = Art<AudioClip>("blue");
		goal.goalSound = Art<AudioClip>("goal");

		GameObject goalPost = Add("goalPost", null, 0, 1.2f, GoalLine);
		GoalPostScript post = goalPost.AddComponent<GoalPostScript>();
		post.mainScript = main;
		post.glowTarget = Add("glowTarget", goalPost);
		post.glowTarget.renderer.enabled = false;
		post.iconPlus = iconPlus;
		post.iconCross = iconCross;
		post.glowBlue = Art<Texture2D>("glow_blue");
		post.glowGreen = Art<Texture2D>("glow_green");
		post.goalSound = goal.goalSound;

		GameObject keeper = Add("goalKeeper", null, 0, 0, GoalLine - 0.5f);
		Add("goalkeeper_b", keeper);
		GameObject panels = Add("Panels");
		GameObject left = Add("leftPanel", panels);
		GameObject right = Add("rightPanel", panels);
		Add("score", left);
		Add("hscore", left);
		Add("level", right);
		Add("time_label", right);
		GameObject messagePanel = Add("messagePanel");
		Add("message", messagePanel);
		GameObject board = UiCamera("BoardCamera", true);
		GameObject pause = UiCamera("PauseCamera", false);
		GameObject over = UiCamera("GameOverCamera", false);
		GameObject loading = UiCamera("LoadingCamera", false);
		Add("player_name", over);
		Add("player_score", over);
		Add("high_score", over);
		GameObject tutorial = Add("tutorialPanel");
		Add("AdMobAndroidBanner").AddComponent<AdMobAndroidAdapter>();
		Add("HUD").AddComponent<GuiOtoScale>();

		MainScript game = main.AddComponent<MainScript>();
		game.mainContainer = mainContainer;
		game.container = container;
		game.ball = ball;
		game.camContainer = camContainer;
		game.goalKeeper = keeper;
		game.timeLeft = Add("timeLeft", right).GetComponent<UILabel>();
		game.goalPost = goalPost;
		game.containerTarget = Add("containerTarget", null, 0, 0, GoalLine).transform;
		game.ballTarget = Add("ballTarget", null, 0, 0.11f, GoalLine).transform;
		game.ballStart = ballStart.transform;
		game.target = target;
		game.leftPanel = left;
		game.rightPanel = right;
		game.messagePanel = messagePanel;
		game.levelUp = Add("levelUp");
		game.upgraded = Add("upgraded");
		game.gameOverObj = over;
		game.gamePauseObj = pause;
		game.gameBoardObj = board;
		game.hedef = hedef;
		game.hedef2 = hedef2;
		game.x2 = x2;
		game.saniye = saniye;
		game.tutorialPanel = tutorial;
		game.parmak = Add("parmak", tutorial);
		game.tutorialMetin = Add("tutorialText", tutorial);
		game.shotSound = Art<AudioClip>("shot");
		game.missSound = Art<AudioClip>("miss");
		game.goalkeeperBlue = Art<Texture>("goalkeeper_blue");
		game.goalkeeperRed = Art<Texture>("goalkeeper_red");
		game.goalkeeperBlack = Art<Texture>("goalkeeper_black");
		game.iconPlus = iconPlus;
		game.iconCross = iconCross;
		game.footballers = new List<GameObject>();

		HardwareButton keys = main.AddComponent<HardwareButton>();
		keys.loadingObj = loading;
		keys.gameOverObj = over;
		keys.gamePauseObj = pause;
		main.AddComponent<ScoresSend>();
		x2.AddComponent<x2Script>();
		saniye.AddComponent<saniyeScript>().mainScript = main;

		GuiGameButton gui = Add("GUI").AddComponent<GuiGameButton>();
		gui.mainScript = main;
		gui.gamePauseObj = pause;
		gui.gameOverObj = over;
		gui.gameLoadingObj = loading;
		gui.soundBtn = Add("soundBtn", pause);
		gui.playerName = Add("NameInput", over);
	}
}
