// The example's scenes: what Unity would load from its scene files, built in code out of the game's
// own scripts, with their fields and buttons wired. Art is blank placeholders (a name alone).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// Texts made by Localized while one scene is built. Begin starts a fresh list and Localize
	/// hands it to that scene's LocalizationTexts, so a builder calls Begin first and Localize
	/// after its last keyed text.
	/// </summary>
	static List<Text> localized;

	/// <summary>
	/// Each name maps to a builder that Engine.Load runs before waking the scene's scripts. These
	/// names are the ones that "load" and Application.LoadLevel accept.
	/// </summary>
	public static void RegisterAll() {
		Engine.Register("main_menu", () => Menu("main_menu"));
		Engine.Register("howto", () => Menu("howto"));
		Engine.Register("about", () => Menu("about"));
		Engine.Register("setup_match", SetupMatch);
		Engine.Register("match", Match);
		Engine.Register("quiz", Quiz);
		// Both names build the same cross: board in drag mode, board_clicks in click mode.
		Engine.Register("board", () => Board(true));
		Engine.Register("board_clicks", () => Board(false));
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent, or world
	/// coordinates when it is null. Each new object joins the current scene.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Text Label(string name, Transform parent, string words = "") {
		Text text = Obj(name, parent).AddComponent<Text>();
		text.text = words;
		return text;
	}

	// A text that LocalizationTexts fills from the language table's key.
	static Text Localized(string key, Transform parent = null) {
		// The object is named Text_ plus the key, and its text starts empty.
		Text text = Label("Text_" + key, parent);
		localized.Add(text);
		return text;
	}

	/// <summary>
	/// Without a key the button gets no label child.
	/// </summary>
	static Button Btn(string name, Transform parent, UnityAction onClick, string key = null) {
		Button button = Obj(name, parent).AddComponent<Button>();
		button.onClick.AddListener(onClick);
		if (key != null) Localized(key, button.transform);
		return button;
	}

	/// <summary>
	/// Sprite and texture carry the same name, which is all Show prints of them.
	/// </summary>
	static Sprite Blank(string name) { return new Sprite(name, new Texture2D(name)); }

	static Image Picture(string name, Transform parent, Sprite sprite, float alpha = 1f) {
		Image image = Obj(name, parent).AddComponent<Image>();
		image.sprite = sprite;
		// A white tint with the given alpha, which Show prints; the quiz's power images use 0.3.
		image.color = new Color(1f, 1f, 1f, alpha);
		return image;
	}

	// A popup or panel, hidden until the game shows it; with a close button when named.
	static GameObject Popup(string name, string key, string closeName = null) {
		// Each popup is built at the root of the scene.
		GameObject popup = Obj(name);
		if (key != null) Localized(key, popup.transform);
		if (closeName != null) {
			// The close object's CloseThis is given the popup, and its own Button calls Hide.
			CloseThis close = Obj(closeName, popup.transform).AddComponent<CloseThis>();
			close.popupGobj = popup;
			close.gameObject.AddComponent<Button>().onClick.AddListener(close.Hide);
		}
		// Deactivated after its children are added. Engine.Load wakes only active objects, so the
		// popup's scripts get Awake only when the game first activates it.
		popup.SetActive(false);
		return popup;
	}

	static void Begin() {
		localized = new List<Text>();
		// Only the camera's height matters to its rays, so screen point (x, y) lies straight over
		// board cell x, y.
		Obj("Main Camera", null, 3f, 10f, 3f).AddComponent<Camera>();
	}

	static void Localize() {
		// All keyed texts collected since Begin go over at once; a Localized call after this would
		// not be included.
		Obj("Localization").AddComponent<LocalizationTexts>().textsToTranslate = localized.ToArray();
	}

	static void Menu(string scene) {
		Begin();
		MainMenu menu = Obj("Menu").AddComponent<MainMenu>();
		// The main menu gets a title and three buttons. howto and about share one page layout, and
		// any name other than howto takes the About keys.
		if (scene == "main_menu") {
			Localized("MenuTitle");
			Btn("Play", null, menu.PreMatch, "Play");
			Btn("HowTo", null, menu.HowPlay, "HowTo");
			Btn("About", null, menu.About, "About");
		} else {
			string page = scene == "howto" ? "HowTo" : "About";
			Localized(page + "Title");
			Localized(page + "Body");
			Btn("Back", null, menu.GoToMainMenu, "Back");
		}
		Localize();
	}

	static void SetupMatch() {
		Begin();
		Localized("SetupTitle");
		MatchSetup setup = Obj("Setup").AddComponent<MatchSetup>();
		// The loading panel gets no close button.
		setup.loadingPanel = Popup("LoadingPanel", "Loading");
		setup.popupNotEnoughPumpkins = Popup("PopupNotEnoughPumpkins", "NotEnoughPumpkins", "ClosePumpkins");
		Btn("Start", null, setup.StartMatch, "StartMatch");

		SelectPower select = Obj("Powers").AddComponent<SelectPower>();
		// Each power's count label is a child of its button, which is a child of the Powers
		// object.
		select.textbuttonFreeze = Label("Count_Freeze", Btn("Freeze", select.transform, select.SelectFreezePower).transform);
		select.textbuttonTarget = Label("Count_Target", Btn("Target", select.transform, select.SelectTargetPower).transform);
		select.textbuttonTries = Label("Count_Tries", Btn("Tries", select.transform, select.SelectTriesPower).transform);
		select.gobjPopupEmptyPowerup = Popup("PopupEmptyPower", "EmptyPower");
		// This popup closes through SelectPower.HidePopupNoPowerUp rather than a CloseThis child.
		Btn("HidePopupEmptyPower", select.gobjPopupEmptyPowerup.transform, select.HidePopupNoPowerUp, "Close");

		unityAdsMan ads = Obj("Ads").AddComponent<unityAdsMan>();
		ads.popupNoNetwork = Popup("PopupNoNetwork", "NoNetwork", "CloseNoNetwork");
		ads.popupEmptyVideos = Popup("PopupEmptyVideos", "EmptyVideos", "CloseEmptyVideos");
		Btn("WatchVideo", null, ads.ShowAds, "WatchVideo");

		// One lock picture per figure, each carrying UnlockedCharTest.
		foreach (string figure in new[] { "Zombie", "Ghost" }) Picture("Locked_" + figure, null, Blank("lock")).gameObject.AddComponent<UnlockedCharTest>();
		Localize();
	}

	static void Match() {
		Begin();
		GameObject game = Obj("PegSolitaire");
		PegSolitaireController pegs = game.AddComponent<PegSolitaireController>();
		GameControl control = game.AddComponent<GameControl>();
		// These prefabs stay outside the scene, unseen by Show and physics, and exist only to be
		// copied with Instantiate.
		pegs.prefabRemoveEffect = new[] { Engine.Prefab("ZombieRemoveEffect"), Engine.Prefab("GhostRemoveEffect") };
		pegs.removeAudioEffect = Obj("RemoveSound").AddComponent<AudioSource>();
		GameObject[][] slotLines = { pegs.boardSlots_line0, pegs.boardSlots_line1, pegs.boardSlots_line2, pegs.boardSlots_line3, pegs.boardSlots_line4, pegs.boardSlots_line5, pegs.boardSlots_line6 };
		GameObject[][] pegLines = { pegs.pegOnSlots_line0, pegs.pegOnSlots_line1, pegs.pegOnSlots_line2, pegs.pegOnSlots_line3, pegs.pegOnSlots_line4, pegs.pegOnSlots_line5, pegs.pegOnSlots_line6 };
		for (int x = 0; x < 7; x++) {
			for (int y = 0; y < 7; y++) {
				// A boardArray value of -1 marks a cell with no slot; a value of 1 adds a peg as
				// well.
				if (pegs.boardArray[x, y] == -1) continue;
				// World (x, 0, y), so Player.Board finds this slot in cell x, y.
				GameObject slot = Obj("SlotTrigger_(" + x + "," + y + ")", null, x, 0f, y);
				slot.layer = 8;
				BoxCollider area = slot.AddComponent<BoxCollider>();
				area.size = new Vector3(0.8f, 0.2f, 0.8f);
				area.isTrigger = true;
				// With its renderer off the slot shows as "." on the board; "*" means something
				// turned it on.
				slot.AddComponent<Renderer>().enabled = false;
				slotLines[y][x] = slot;
				// Figures alternate: x + y even gives a zombie, as at (2, 0), and odd gives a
				// ghost, as at (3, 0).
				if (pegs.boardArray[x, y] == 1) pegLines[y][x] = Figure(x, y, (x + y) % 2 == 0);
			}
		}

		// ScorePanel fills GameControl's score text, high score text and progress bar fields
		// through its out parameters.
		control.gameoverPanel = ScorePanel("GameOver", "GameOver", out control.gameoverScoreText, out control.highscoreText, out control.progressbarScore);
		Transform over = control.gameoverPanel.transform;
		Btn("Restart", over, control.Restart);
		Btn("RestartAndVideoSkip", over, control.RestartAndVideoSkip);
		Btn("StartVideoScene", over, control.StartVideoScene);
		control.pausePanel = ScorePanel("Pause", "Paused", out control.pauseScoreText, out control.pauseHighscoreText, out control.pauseProgressbarScore);
		Btn("Continue", control.pausePanel.transform, control.ContinueGame);
		Btn("Pause", null, control.PauseGame);
		Localize();
	}

	/// <summary>
	/// Named name plus Panel, for example GameOverPanel, so Show lists it under "up" while it is
	/// open. Each panel gets a keyed header and two plain labels.
	/// </summary>
	static GameObject ScorePanel(string name, string key, out Text score, out Text total, out Scrollbar bar) {
		GameObject panel = Popup(name + "Panel", key);
		Localized("ScoreHeader", panel.transform);
		score = Label(name + "Score", panel.transform);
		total = Label(name + "Total", panel.transform);
		bar = Obj(name + "Bar", panel.transform).AddComponent<Scrollbar>();
		return panel;
	}

	// A peg whose first child is its figure, carrying the peg-layer collider.
	static GameObject Figure(int x, int y, bool zombie) {
		// The peg stands at world (x, 0, y) and the figure sits at its origin, so the board shows
		// it as "o", its root being at height 0.
		GameObject peg = Obj("Peg_(" + x + "," + y + ")", null, x, 0f, y);
		GameObject figure = Obj(zombie ? "Zombie" : "Ghost", peg.transform);
		// The layer 10 collider is on the figure, not the peg. With center 0.5 and height 1 it
		// spans heights 0 to 1.
		figure.layer = 10;
		BoxCollider box = figure.AddComponent<BoxCollider>();
		box.size = new Vector3(0.6f, 1f, 0.6f);
		box.center = new Vector3(0f, 0.5f, 0f);
		Renderer look = figure.AddComponent<Renderer>();
		if (zombie) {
			Material brain = new Material("Cerebro_Zombie");
			// Only the brain material gets a colour; the skin material keeps the default.
			brain.color = new Color(0.9f, 0.5f, 0.6f);
			look.materials = new[] { new Material("Pele_Zombie"), brain };
			// Zombies on odd columns get randomizeTime 3, those on even columns 0.
			figure.AddComponent<RandomZombie>().randomizeTime = x % 2 == 1 ? 3f : 0f;
		} else {
			look.materials = new[] { new Material("Corpo_Ghost"), new Material("Olhos_Ghost") };
			figure.AddComponent<RandomGhost>();
		}
		return peg;
	}

	static void Quiz() {
		Begin();
		Localized("Question");
		GameObject game = Obj("Game");
		Transform t = game.transform;
		CheckScore check = game.AddComponent<CheckScore>();
		ChancesCheck chances = game.AddComponent<ChancesCheck>();
		TimerMatch timer = game.AddComponent<TimerMatch>();
		PowerUpControl power = game.AddComponent<PowerUpControl>();
		Localized("Tries", t);
		chances.triesText = Label("TriesCount", t);
		// The quiz starts with three tries.
		chances.triesCounter = 3;
		Localized("Time", t);
		timer.timerText = Label("TimerText", t);
		timer.gameoverMessageText = Label("GameOverMessage", t);
		timer.powerMan = power;
		check.scoreText = Label("ScoreText", t);
		check.bunnyChinText = Label("AnswerText", t);
		check.chances = chances;

		GameObject holder = Obj("ImageHolder", t);
		check.imageHolder = holder.AddComponent<SpriteRenderer>();
		RandomImage images = holder.AddComponent<RandomImage>();
		images.secondsToNext = 3f;
		images.bunnychinText = Label("PictureLabel", t);
		images.imagesToPick = new[] { Blank("Fluffy_Bunnys"), Blank("Cotton_Bunnys"), Blank("Pepper_Chins"), Blank("Ash_Chins") };

		power.bunnyButton = Btn("Bunny", t, check.ItIsABunny).gameObject;
		power.chinButton = Btn("Chinchilla", t, check.ItsIsAChin).gameObject;
		power.bullseyeButton = Btn("Bullseye", t, check.ItIsABullseye).gameObject;
		// The bullseye answer button starts hidden.
		power.bullseyeButton.SetActive(false);
		power.powerButton = Btn("Power", t, power.UsePowerUp).gameObject;
		Picture("Icon", power.powerButton.transform, null);
		power.targetIcon = Blank("target_icon");
		power.freezeIcon = Blank("freeze_icon");
		power.triesIcon = Blank("tries_icon");
		power.targetImage = Picture("TargetImage", t, power.targetIcon, 0.3f);
		power.freezeImage = Picture("FreezeImage", t, power.freezeIcon, 0.3f);
		power.triesImage = Picture("TriesImage", t, power.triesIcon, 0.3f);
		power.bullseyeText = Label("TargetCount", t);
		power.freezeText = Label("FreezeCount", t);
		power.retryText = Label("TriesPowerCount", t);
		// The chained assignment gives all three power slot numbers the value 1.
		power.bullseyeSlotNumber = power.freezeSlotNumber = power.retrySlotNumber = 1;
		power.bullseyeTime = power.freezeTime = 5f;
		power.retryNumber = 2;
		power.triesMan = chances;
		power.timerMan = timer;
		// The whole game object is inactive at load, so none of its scripts wake or start until
		// something activates it; the counter gets it as gameCtrl.
		game.SetActive(false);

		InitCounter counter = Obj("Counter").AddComponent<InitCounter>();
		counter.secondsCounter = 3;
		// The counter text starts at "3", matching secondsCounter.
		counter.counterText = Label("CounterText", counter.transform, "3");
		counter.gameCtrl = game;
		counter.powerCtrl = power;
		counter.buttonsCtrl = check;
		Localize();
	}

	// Cells x,y of the cross lie one unit apart, so BoardControl's 1.75 rays reach the next slot
	// (0.8 away) and not the one after (1.8 away).
	static void Board(bool dragMode) {
		Begin();
		// The board box spans x and z from -1 to 7 and heights -1 to 0, so its top face at height
		// 0 is the floor every peg rests on.
		GameObject board = Obj("Board", null, 3f, -0.5f, 3f);
		board.AddComponent<BoxCollider>().size = new Vector3(8f, 1f, 8f);
		PinchPin pin = board.AddComponent<PinchPin>();
		pin.isDragMode = dragMode;
		pin.board = board.AddComponent<BoardControl>();
		pin.board.possibleSlots = new GameObject[0];
		for (int x = 0; x < 7; x++) {
			for (int y = 0; y < 7; y++) {
				// Cells whose x and y both fall in 0-1 or 5-6 are corners outside the cross, which
				// leaves 33 slots.
				if ((x < 2 || x > 4) && (y < 2 || y > 4)) continue;
				GameObject slot = Obj("Slot_(" + x + "," + y + ")", null, x, 0f, y);
				slot.tag = "SlotArea";
				slot.layer = 8;
				BoxCollider area = slot.AddComponent<BoxCollider>();
				// The trigger spans heights -0.25 to 0.25 and a peg spans 0 to 1, so each peg
				// overlaps its slot, and the first physics step sends OnTriggerEnter to the slot.
				area.size = new Vector3(0.4f, 0.5f, 0.4f);
				area.isTrigger = true;
				slot.AddComponent<SlotStatus>().board = pin.board;
				slot.AddComponent<Renderer>().enabled = false;
				// The centre cell (3, 3) gets a slot but no peg: the one hole at the start.
				if (x == 3 && y == 3) continue;
				GameObject peg = Obj("Peg_(" + x + "," + y + ")", null, x, 0.5f, y);
				peg.layer = 10;
				peg.AddComponent<BoxCollider>().size = new Vector3(0.4f, 1f, 0.4f);
				// The Rigidbody puts the peg under gravity and among the bodies that Player's
				// Settle watches.
				peg.AddComponent<Rigidbody>();
			}
		}
	}
}
