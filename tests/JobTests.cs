/*
 * Drives the example's scenes the way a player would, then checks what each action leaves on
 * screen, in PlayerPrefs and in components. PlayAnyJump reads the text board that Player.Board
 * prints and clicks the first jump it finds. PlayToGameOver repeats it until the game-over panel
 * is up, and RuleTests reuses it. xUnit builds a new instance for every test, so Play's
 * constructor clears preferences and the time scale first. A test that sets a preference with
 * Do("pref ...") before Load therefore has that value in place when the scene starts.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// One short test for each thing a player does in the game.
public class JobTests : Play {

	// Plays the first jump that the screen offers; false when the board has none.
	internal static bool PlayAnyJump() {
		string[] rows = Player.Board().Split('\n');
		// Board y maps to text row 6 - y, because the top row prints first, and x maps to column 2
		// * x. Cells outside the 7x7 grid read as a space, so a jump that would leave the board
		// fails the comparison instead of indexing out of range; for example x = 5 with d = (1,0)
		// looks at x = 7 and gets ' '.
		Func<int, int, char> cell = (x, y) => x < 0 || x > 6 || y < 0 || y > 6 ? ' ' : rows[6 - y][2 * x];
		// Only the four straight directions are tried, never diagonals.
		int[][] steps = { new[] { 0, 1 }, new[] { 0, -1 }, new[] { 1, 0 }, new[] { -1, 0 } };
		for (int x = 0; x < 7; x++)
			for (int y = 0; y < 7; y++)
				foreach (int[] d in steps)
					if (cell(x, y) == 'o' && cell(x + d[0], y + d[1]) == 'o' && cell(x + 2 * d[0], y + 2 * d[1]) == '.') {
						// A jump is a click on the peg, then a click on the empty cell two steps
						// away; the game itself removes the peg in between.
						Player.Click(x, y);
						Player.Click(x + 2 * d[0], y + 2 * d[1]);
						return true;
					}
		// Reached only when no peg has a neighbouring peg with an empty cell beyond it in any
		// direction.
		return false;
	}

	// Plays jumps until the game-over panel shows; a jump that changes nothing fails.
	internal static void PlayToGameOver() {
		for (int moves = 0; !Player.Show().Contains("up: GameOverPanel"); moves++) {
			string before = Player.Board();
			// Each jump removes one peg, and one jump leaves 31 (see PegSolitaireByClicks), so at
			// most 31 jumps can happen; a 32nd attempt means the panel never appeared.
			Assert.True(moves < 31 && PlayAnyJump());
			// A jump the game ignores would otherwise repeat the same clicks until the cap.
			Assert.NotEqual(before, Player.Board());
		}
	}

	[Fact]
	public void PegSolitaireByClicks() {
		Load("match");
		PegSolitaireController pegs = Find("PegSolitaire").GetComponent<PegSolitaireController>();
		// Clicking a peg raises it (O) and lights its landing slot (*); 3,3 lies two cells above,
		// across 3,2.
		Player.Click(3, 1);
		Assert.Equal('O', Cell(3, 1));
		Assert.Equal('*', Cell(3, 3));
		// Console captures what the click prints, so the removal sound can be checked.
		string said = Console(() => Player.Click(3, 3));
		// Reads start, landing and jumped-over cells in that order: empty, peg, empty.
		Assert.Equal(".o.", "" + Cell(3, 1) + Cell(3, 3) + Cell(3, 2));
		Assert.NotNull(Find("GhostRemoveEffect(Clone)"));
		Assert.Contains("sound: RemoveSound", said);
		// One move from the starting board leaves 31 pegs.
		Assert.Equal(1, pegs.movesCount);
		Assert.Equal(31, pegs.pegsCount);
	}

	[Fact]
	public void GameOverShowsTheScoreAndRestarts() {
		Load("match");
		PlayToGameOver();
		Assert.False(PlayAnyJump());
		PegSolitaireController pegs = Find("PegSolitaire").GetComponent<PegSolitaireController>();
		// Pegs, moves and seconds sit behind fixed runs of spaces; secondsCount is cast to int, so
		// fractions are dropped.
		Assert.Equal("  " + pegs.pegsCount + "             " + pegs.movesCount + "           " + (int)pegs.secondsCount + "s", Words("GameOverScore"));
		// The bar size is total / 80 capped at 1, compared to four decimal places; a total of 40
		// gives 0.5.
		Assert.Equal(Math.Min(1f, int.Parse(Words("GameOverTotal")) / 80f), Find("GameOverBar").GetComponent<Scrollbar>().size, 4);
		Assert.Equal(0f, Time.timeScale);
		Do("press Restart");
		Assert.Equal("setup_match", Engine.scene);
	}

	[Fact]
	public void DragAPegOverAnother() {
		Load("board");
		// A drag moves the peg straight from 3,1 to 3,3 with no selecting click.
		Player.Drag(3, 1, 3, 3);
		Assert.Equal(".o.", "" + Cell(3, 1) + Cell(3, 3) + Cell(3, 2));
		Assert.Null(Find("Peg_(3,2)"));
		// The SlotStatus flags must follow the drag: the landing slot fills, the start and
		// jumped-over slots empty.
		Assert.False(Find("Slot_(3,3)").GetComponent<SlotStatus>().isEmpty);
		Assert.True(Find("Slot_(3,2)").GetComponent<SlotStatus>().isEmpty);
		Assert.True(Find("Slot_(3,1)").GetComponent<SlotStatus>().isEmpty);
		Load("board_clicks");
		// A second click on the same peg still leaves 3,3 lit afterwards, so the repeated click
		// does not drop the selection.
		Do("click 3 1", "click 3 1");
		Assert.Equal('*', Cell(3, 3));
		Do("click 3 3");
		Assert.Equal(".o.", "" + Cell(3, 1) + Cell(3, 3) + Cell(3, 2));
	}

	[Fact]
	public void FiguresAreTurnedAndColoured() {
		Load("match");
		Do("wait 0.1");
		// A peg's first child is its figure; material 1 must have a fixed colour, material 0 holds
		// the skin.
		GameObject zombie = Find("Peg_(2,0)").transform.GetChild(0).gameObject;
		Material[] looks = zombie.GetComponent<Renderer>().materials;
		Assert.Equal(new Color(0.9f, 0.5f, 0.6f), looks[1].color);
		Color skin = looks[0].color;
		Assert.True(skin.r == skin.g && skin.g == skin.b && (skin.r == 0f || (skin.r >= 1f && skin.r <= 3.3f)));
		Material eyes = Find("Peg_(3,0)").transform.GetChild(0).GetComponent<Renderer>().materials[1];
		// The eye glow must be lit now and different half a second later.
		Color glow = eyes.GetColor("_EmissionColor");
		Assert.NotEqual(Color.black, glow);
		Do("wait 0.5");
		Assert.NotEqual(glow, eyes.GetColor("_EmissionColor"));
		Assert.Contains("figure Peg_(2,0) Zombie: turn", Screen);
		// Xunit compares the arrays element by element, so the test passes if any of the four
		// skins changed within three seconds.
		string[] timed = { "Peg_(1,3)", "Peg_(3,1)", "Peg_(3,5)", "Peg_(5,3)" };
		Func<string, Color> skinOf = peg => Find(peg).transform.GetChild(0).GetComponent<Renderer>().materials[0].color;
		Color[] skins = Array.ConvertAll(timed, peg => skinOf(peg));
		Do("wait 3");
		Assert.NotEqual(skins, Array.ConvertAll(timed, peg => skinOf(peg)));
	}

	[Fact]
	public void MenuButtonsLoadTheirScenes() {
		Load("main_menu");
		Do("press HowTo");
		Assert.Equal("howto", Engine.scene);
		// Each Back returns to the menu, so the next press finds that menu's buttons.
		Do("press Back", "press About");
		Assert.Equal("about", Engine.scene);
		Do("press Back", "press Play");
		Assert.Equal("setup_match", Engine.scene);
	}

	[Fact]
	public void StartingAMatchSpendsALife() {
		Load("setup_match");
		Do("press Start");
		// A fresh install has no lives, so Start opens the popup instead of loading the match.
		Assert.Contains("up: PopupNotEnoughPumpkins", Screen);
		Do("pref LIFES 2");
		// The panel reference is taken before Start moves to the match scene.
		GameObject loading = Find("Setup").GetComponent<MatchSetup>().loadingPanel;
		Do("press Start");
		Assert.True(loading.activeSelf);
		Assert.Equal("match", Engine.scene);
		Assert.Equal(1, PlayerPrefs.GetInt("LIFES"));
	}

	[Fact]
	public void ChoosingAPowerSpendsIt() {
		// Set before Load so the setup scene shows this count when it starts.
		Do("pref POWERUP_FREEZE 2");
		Load("setup_match");
		Assert.Equal("2", Words("Count_Freeze"));
		Do("press Freeze");
		Assert.Equal(1, PlayerPrefs.GetInt("POWERUP_FREEZE"));
		Assert.Equal("freeze_power", PlayerPrefs.GetString("POWERSETUP"));
		// Choosing one power locks all three power buttons.
		Assert.Contains("button Freeze: locked\n", Screen);
		Assert.Contains("button Target: locked\n", Screen);
		Assert.Contains("button Tries: locked\n", Screen);
		Load("setup_match");
		Do("press Target");
		// Target's count is zero in a fresh install, so pressing it opens the empty-power popup.
		Assert.Contains("up: PopupEmptyPower", Screen);
		Do("press HidePopupEmptyPower");
		Assert.DoesNotContain("PopupEmptyPower", Screen);
	}

	[Fact]
	public void AFinishedVideoGivesThreeLives() {
		Load("setup_match");
		// The first load of setup_match opens the daily window: the next midnight, as formatted by
		// Tomorrow, and five videos.
		Assert.Equal(Tomorrow(), PlayerPrefs.GetString("NEXT_MIDNIGHT"));
		Assert.Equal(5, PlayerPrefs.GetInt("REMAINING_VIDEOS"));
		Assert.Contains("ad shown: rewardedVideo", Console(() => Do("press WatchVideo")));
		Assert.Equal(3, PlayerPrefs.GetInt("LIFES"));
		Assert.Equal(4, PlayerPrefs.GetInt("REMAINING_VIDEOS"));
	}

	[Fact]
	public void CountdownShowsTheGame() {
		Load("quiz");
		Assert.Equal("3", Words("CounterText"));
		Assert.Null(Find("Bunny"));
		Do("wait 1");
		Assert.Equal("2", Words("CounterText"));
		// 2.1 more seconds takes play past 3 seconds; the counter is gone by then and Bunny can be
		// pressed.
		Do("wait 2.1", "press Bunny");
		Assert.Null(Find("Counter"));
		Assert.Equal("BUNNY", Words("AnswerText"));
	}

	[Fact]
	public void TimerRunsOutTooSlow() {
		Do("pref POWERSETUP tries_power");
		Load("quiz");
		// 3.1 seconds clears the countdown, so the 60-second timer is running.
		Do("wait 3.1");
		Assert.Equal("60s", Words("TimerText"));
		Do("wait 1");
		Assert.Equal("59s", Words("TimerText"));
		Do("wait 59");
		Assert.Equal("0s", Words("TimerText"));
		Assert.Equal("Too slow!", Words("GameOverMessage"));
		// When time runs out, Power is locked even though tries_power was chosen.
		Assert.Contains("button Power: locked", Screen);
	}

	[Fact]
	public void QuizScoresRightAnswersAndCountsTries() {
		Do("pref POWERSETUP tries_power");
		Load("quiz");
		Do("wait 3.1");
		int score = 0;
		// Keeps answering right until both kinds of picture have come up; the cap of 30 makes a
		// picture that never changes fail the test.
		for (bool bunny = false, chin = false; !(bunny && chin); score++) {
			Assert.True(score < 30);
			// Right reads the current sprite, so it is called before Do moves on to the next
			// picture.
			bunny |= Right() == "press Bunny";
			chin |= Right() == "press Chinchilla";
			Do(Right());
			Assert.Equal("Score: " + (score + 1), Words("ScoreText"));
		}
		// Each wrong answer lowers TriesCount, from 2 down to 0, so a game starts with 3 tries;
		// Power can be pressed until the last one is spent.
		for (int tries = 2; tries >= 0; tries--) {
			Assert.Contains("button Power: can press", Screen);
			Do(Wrong());
			Assert.Equal(tries.ToString(), Words("TriesCount"));
		}
		Assert.Equal("Score: " + score, Words("ScoreText"));
		Assert.Contains("button Power: locked", Screen);
	}

	/// <summary>
	/// A sprite name ending in _Bunnys means the bunny answer; every other picture counts as
	/// chinchilla.
	/// </summary>
	internal static string Right() { return Find("ImageHolder").GetComponent<SpriteRenderer>().sprite.name.EndsWith("_Bunnys") ? "press Bunny" : "press Chinchilla"; }
	internal static string Wrong() { return Right() == "press Bunny" ? "press Chinchilla" : "press Bunny"; }

	[Fact]
	public void TargetPowerSwapsInTheBullseye() {
		Do("pref POWERSETUP target_power");
		Load("quiz");
		Do("wait 3.1");
		Assert.Contains("image Icon: target_icon", Screen);
		// Target hides the answer buttons and shows the target image fully opaque.
		Do("press Power");
		Assert.Null(Find("Bunny"));
		Assert.Equal(1f, Find("TargetImage").GetComponent<Image>().color.a);
		string picture = Find("ImageHolder").GetComponent<SpriteRenderer>().sprite.name;
		Do("press Bullseye");
		Assert.Equal("Score: 1", Words("ScoreText"));
		// The answer text is the sprite name up to its first underscore, in capitals.
		Assert.Equal(picture.Split('_')[0].ToUpper(), Words("AnswerText"));
		// Five seconds later target mode is over: Bullseye and Power are gone and Bunny is back.
		Do("wait 5");
		Assert.Null(Find("Bullseye"));
		Assert.Null(Find("Power"));
		Assert.NotNull(Find("Bunny"));
	}

	[Fact]
	public void TextsFollowTheLanguage() {
		// The UI culture chooses the language at load; ChangeLanguage switches the texts while the
		// scene runs.
		System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("es-ES");
		Load("main_menu");
		Assert.Equal("Jugar", Words("Text_Play"));
		SmartLocalization.LanguageManager.Instance.ChangeLanguage("pt");
		Assert.Equal("Jogar", Words("Text_Play"));
		// The scene left behind no handler: the next scene's texts are set.
		Load("howto");
		// The next scene follows the still-Spanish UI culture, not the language set by
		// ChangeLanguage.
		Assert.Equal("Volver", Words("Text_Back"));
		System.Globalization.CultureInfo.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;
		Load("main_menu");
		Assert.Equal("Play", Words("Text_Play"));
	}

	[Fact]
	public void UnlockedFigureHidesItsMarker() {
		// A value of 1 under UNLOCKED_ plus a figure's name hides only that figure's lock marker.
		Do("pref UNLOCKED_Ghost 1");
		Load("setup_match");
		Assert.Null(Find("Locked_Ghost"));
		Assert.NotNull(Find("Locked_Zombie"));
	}

	[Fact]
	public void CloseButtonHidesItsPopup() {
		Load("setup_match");
		// With no lives, Start opens the popup, and its close button must hide it again.
		Do("press Start", "press ClosePumpkins");
		Assert.DoesNotContain("PopupNotEnoughPumpkins", Screen);
	}
}
