/*
 * Checks the rules behind the actions in JobTests. These cover the score total, click and drag
 * jumps in all four directions, daily-video and ad bookkeeping in PlayerPrefs, quiz picture order
 * and the three power setups. Tests write controller fields or preferences directly, then read the
 * results through the Play helpers. GameOverButtonsSetTheirFlags reaches the end of a match with
 * JobTests.PlayToGameOver.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : Play {

	[Fact]
	public void ScoreBandsOnThePauseAndGameOverPanels() {
		Load("match");
		PegSolitaireController pegs = Find("PegSolitaire").GetComponent<PegSolitaireController>();
		// pegs, moves, seconds, total score
		int[][] bands = {
			new[] { 1, 45, 55, 85 }, new[] { 0, 50, 49, 40 }, new[] { 5, 51, 61, 17 }, new[] { 4, 30, 90, 26 },
			new[] { 3, 20, 120, 27 }, new[] { 2, 19, 180, 34 }, new[] { 2, 56, 181, 31 }, new[] { 2, 39, 60, 50 } };
		// Writing the counts straight into the controller lets each total be checked without
		// playing a match; opening Pause works the total out again.
		foreach (int[] band in bands) {
			pegs.pegsCount = band[0];
			pegs.movesCount = band[1];
			pegs.secondsCount = band[2];
			Do("press Pause");
			// Pause stops time, and Continue must set it back to 1.
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(band[3].ToString(), Words("PauseTotal"));
			// For example, a total of 85 fills the bar (size 1) and 40 fills half of it.
			Assert.Equal(System.Math.Min(1f, band[3] / 80f), Find("PauseBar").GetComponent<Scrollbar>().size, 4);
			Assert.Equal("  " + band[0] + "             " + band[1] + "           " + band[2] + "s", Words("PauseScore"));
			Do("press Continue");
			Assert.DoesNotContain("PausePanel", Screen);
			Assert.Equal(1f, Time.timeScale);
		}
		// The game-over panel scores the same way.
		foreach (int[] band in bands) {
			pegs.pegsCount = band[0];
			pegs.movesCount = band[1];
			pegs.secondsCount = band[2];
			// The panel is read after 0.02 seconds of play, once the game has reacted to
			// isGameOver.
			pegs.isGameOver = true;
			Do("wait 0.02");
			Assert.Equal(band[3].ToString(), Words("GameOverTotal"));
		}
	}

	[Fact]
	public void PegsJumpEveryWayAndOtherClicksDropThePeg() {
		// Each row gives a start x, y and the cell jumped over; every landing is the centre, 3,3.
		int[][] jumps = { new[] { 3, 1, 3, 2 }, new[] { 3, 5, 3, 4 }, new[] { 1, 3, 2, 3 }, new[] { 5, 3, 4, 3 } };
		foreach (int[] j in jumps) {
			Load("match");
			Player.Click(j[0], j[1]);
			Player.Click(3, 3);
			Assert.Equal(".o.", "" + Cell(j[0], j[1]) + Cell(3, 3) + Cell(j[2], j[3]));
		}
		Load("match");
		Player.Click(3, 1);
		Player.Click(3, 3);
		Player.Click(1, 2);
		// The first jump emptied 3,2, so the peg at 1,2 can jump right over 2,2 into it.
		Player.Click(3, 2);
		Assert.Equal(".o.", "" + Cell(1, 2) + Cell(3, 2) + Cell(2, 2));
		// Removing 2,2 gives the zombie effect, where removing 3,2 gave the ghost one.
		Assert.NotNull(Find("ZombieRemoveEffect(Clone)"));
		Load("match");
		// Clicking any cell other than the lit slot drops the selection: the peg stays put and 3,3
		// goes dark.
		foreach (int[] elsewhere in new[] { new[] { 0, 0 }, new[] { 4, 4 } }) {
			Player.Click(3, 5);
			Assert.Equal('*', Cell(3, 3));
			Player.Click(elsewhere[0], elsewhere[1]);
			Assert.Equal("o.", "" + Cell(3, 5) + Cell(3, 3));
		}
	}

	[Fact]
	public void GameOverButtonsSetTheirFlags() {
		// An open window with videos left lets the rewarded video play.
		PlayerPrefs.SetString("NEXT_MIDNIGHT", Tomorrow());
		PlayerPrefs.SetInt("REMAINING_VIDEOS", 5);
		Load("match");
		JobTests.PlayToGameOver();
		Assert.Contains("ad shown: rewardedVideo", Console(() => Do("press StartVideoScene")));
		Assert.Equal("setup_match", Engine.scene);
		Assert.Equal(3, PlayerPrefs.GetInt("LIFES"));
		Load("match");
		JobTests.PlayToGameOver();
		// This button shows the plain video, and IntentPlaySkipVideo is back at 0 once setup_match
		// has loaded.
		Assert.Contains("ad shown: video", Console(() => Do("press RestartAndVideoSkip")));
		Assert.Equal("setup_match", Engine.scene);
		Assert.Equal(0, PlayerPrefs.GetInt("IntentPlaySkipVideo"));
	}

	[Fact]
	public void DragsJumpEveryWayAndOtherDropsGoBack() {
		int[][] jumps = { new[] { 3, 1, 3, 2 }, new[] { 3, 5, 3, 4 }, new[] { 1, 3, 2, 3 }, new[] { 5, 3, 4, 3 } };
		foreach (int[] j in jumps) {
			Load("board");
			Player.Drag(j[0], j[1], 3, 3);
			Assert.Equal(".o.", "" + Cell(j[0], j[1]) + Cell(3, 3) + Cell(j[2], j[3]));
		}
		Load("board");
		// A drop anywhere but a legal landing sends the peg back, and its slot stays filled.
		foreach (int[] to in new[] { new[] { 2, 2 }, new[] { 6, 6 } }) {
			Player.Drag(3, 1, to[0], to[1]);
			Assert.Equal("o.", "" + Cell(3, 1) + Cell(3, 3));
			Assert.False(Find("Slot_(3,1)").GetComponent<SlotStatus>().isEmpty);
		}
	}

	[Fact]
	public void DailyVideoWindowAndEveryOtherSkipVideo() {
		PlayerPrefs.SetString("NEXT_MIDNIGHT", Tomorrow());
		PlayerPrefs.SetInt("REMAINING_VIDEOS", 2);
		Load("setup_match");
		Assert.Equal(1, PlayerPrefs.GetInt("CanPlayVideo"));
		Assert.Equal(2, PlayerPrefs.GetInt("REMAINING_VIDEOS"));
		PlayerPrefs.SetInt("REMAINING_VIDEOS", 0);
		Load("setup_match");
		Assert.Equal(0, PlayerPrefs.GetInt("CanPlayVideo"));
		// A midnight in the past resets the window to tomorrow with five videos.
		PlayerPrefs.SetString("NEXT_MIDNIGHT", Tomorrow(-1));
		Load("setup_match");
		Assert.Equal(Tomorrow(), PlayerPrefs.GetString("NEXT_MIDNIGHT"));
		Assert.Equal(5, PlayerPrefs.GetInt("REMAINING_VIDEOS"));
		Assert.Equal(1, PlayerPrefs.GetInt("CanPlayVideo"));
		List<bool> shown = new List<bool>();
		// With the skip intent set before each load, the plain video plays on every other load:
		// the first and third, not the second.
		for (int i = 0; i < 3; i++) {
			PlayerPrefs.SetInt("IntentPlaySkipVideo", 1);
			shown.Add(Console(() => Load("setup_match")).Contains("ad shown: video"));
		}
		Assert.Equal(new[] { true, false, true }, shown);
	}

	[Fact]
	public void VideoRequestsWithoutAdOrVideosShowPopups() {
		Load("setup_match");
		// When no ad is ready, the no-network popup opens; with ads ready but no videos left, the
		// empty-videos popup opens and no lives are given.
		Advertisement.SetReadyForTest(false);
		Do("press WatchVideo");
		Assert.Contains("up: PopupNoNetwork", Screen);
		Do("press CloseNoNetwork");
		Advertisement.SetReadyForTest(true);
		PlayerPrefs.SetInt("REMAINING_VIDEOS", 0);
		Do("press WatchVideo");
		Assert.Contains("up: PopupEmptyVideos", Screen);
		Assert.Equal(0, PlayerPrefs.GetInt("LIFES"));
	}

	[Fact]
	public void PicturesNeverRepeat() {
		Load("quiz");
		// 4.5 seconds takes play past the countdown; each 3-second wait should bring a new
		// picture.
		Do("wait 4.5");
		string last = null;
		for (int i = 0; i < 25; i++) {
			string picture = Find("ImageHolder").GetComponent<SpriteRenderer>().sprite.name;
			Assert.NotEqual(last, picture);
			Assert.Equal(picture.EndsWith("_Bunnys") ? "BUNNY" : "CHINCHILLA", Words("PictureLabel"));
			last = picture;
			Do("wait 3");
		}
	}

	[Fact]
	public void TriesAndFreezePowersAndNone() {
		Do("pref POWERSETUP tries_power");
		Load("quiz");
		// Using the tries power raises the count to 5 and removes the Power button.
		Do("wait 3.1", "press Power");
		Assert.Equal("5", Words("TriesCount"));
		Assert.Equal("0.", Words("TriesPowerCount"));
		Assert.Null(Find("Power"));
		Do("pref POWERSETUP freeze_power");
		Load("quiz");
		Do("wait 5.1", "press Power", "wait 4.5");
		Assert.Equal("58s", Words("TimerText"));
		// The freeze image is fully opaque while the freeze acts.
		Assert.Equal(1f, Find("FreezeImage").GetComponent<Image>().color.a);
		Do("wait 1.5");
		Assert.Equal("59s", Words("TimerText"));
		Do("pref POWERSETUP none");
		Load("quiz");
		Do("wait 3.1");
		// Run returns a refusal here, not an empty string, so it is called directly rather than
		// through Do.
		Assert.StartsWith("can't press Power", Player.Run("press Power"));
	}
}
