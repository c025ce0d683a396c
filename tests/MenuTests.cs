/*
 * Runs the menu scene through Game, which can take a PlayerPrefs file so that several Game objects
 * built on one temp file act as successive launches. The tests count launches toward the rate
 * prompt and check the sound setting kept across launches. They also follow the free and pro
 * routes behind the board buttons and the pages each button opens, all read from the log lines in
 * Game.Seen.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests {
	// The third menu start, when the rate prompt shows, with PlayerPrefs kept in prefs.
	static Game ThirdStart(string prefs) {
		new Game(prefs);
		new Game(prefs);
		return new Game(prefs);
	}

	[Fact]
	public void MenuStartCountsPlaysRestoresSoundAndSetsUpTheFreeEditionAds() {
		string prefs = Path.GetTempFileName();
		Game game = new Game(prefs);
		// The free edition removes the banner and caches an interstitial at start.
		Assert.True(game.Saw("banner removed") && game.Saw("interstitial cached"));
		Assert.True(GameObject.Find("soundBtn").GetComponent<UICheckbox>().isChecked);
		game.Do("click BtnSound");
		Assert.True(game.Saw("volume 0"));
		// The second launch shows no prompt, while the third, with PlayCount at 3, does and keeps
		// the sound muted by the first launch.
		Assert.False(new Game(prefs).Saw("rateMenu shown"));
		game = new Game(prefs);
		Assert.Equal(3, PlayerPrefs.GetInt("PlayCount", 0));
		Assert.True(game.Saw("rateMenu shown"));
		Assert.False(GameObject.Find("soundBtn").GetComponent<UICheckbox>().isChecked);
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void RateOpensTheRatePageAndThePromptNeverShowsAgain() {
		string prefs = Path.GetTempFileName();
		Game game = ThirdStart(prefs);
		game.Do("click BtnRate");
		Assert.True(game.Saw("open http://gamecenter.solnozo.example/go.php?platform=Android&id=net.solnozo.football&action=rate&deviceid=" + SystemInfo.deviceUniqueIdentifier));
		Assert.True(game.Saw("rateMenu hidden"));
		// Launches four to ten after rating never show the prompt.
		for (int start = 4; start <= 10; start++) Assert.False(new Game(prefs).Saw("rateMenu shown"));
	}

	[Fact]
	public void CancelHidesThePromptMoreOpensItsPageEscapeQuits() {
		string prefs = Path.GetTempFileName();
		Game game = ThirdStart(prefs);
		game.Do("click BtnRateCancel");
		Assert.True(game.Saw("rateMenu hidden"));
		game.Do("click BtnMore");
		Assert.True(game.Saw("open http://gamecenter.solnozo.example/go.php?platform=Android&id=net.solnozo.football&action=more"));
		game.Do("key Escape");
		// Escape at the menu quits the app.
		Assert.True(game.Saw("quit") && game.Quit);
	}

	[Fact]
	public void FreeEditionOpensTheProListingForWallKickAndGoalPost() {
		// With no prefs file the edition is free, so both pro boards only open the pro listing,
		// twice in all, and no scene loads.
		Game game = new Game();
		game.Do("click BtnBlock");
		game.Do("click BtnGoalPost");
		Assert.Equal(2, game.Count("open http://gamecenter.solnozo.example/go.php?platform=Android&id=net.solnozo.footballpro&action=details"));
		Assert.False(game.Saw("scene FreeKick"));
	}

	[Fact]
	public void ArcadeTimeAttackAndHighScoresLoadTheirScenes() {
		Assert.True(Play.Board("BtnArcade").Saw("scene FreeKick"));
		Assert.Equal("ARCADE", PlayerPrefs.GetString("CurrentBoard", ""));
		Assert.True(Play.Board("BtnTimeAttack").Saw("scene FreeKick"));
		Assert.Equal("TIME ATTACK", PlayerPrefs.GetString("CurrentBoard", ""));
		Assert.True(Play.Board("BtnHighScore").Saw("scene Scores"));
	}

	[Fact]
	public void ProEditionTakesTheProLookAndStartsWallKickAndGoalPost() {
		Game game = Play.Pro("BtnBlock");
		Assert.True(game.Saw("label Label: WALL KICK") && game.Saw("label Label: GOAL POST"));
		// The pro edition neither removes nor shows a banner.
		Assert.False(game.Saw("banner removed") || game.Saw("banner shown"));
		Assert.Equal("WALL KICK", PlayerPrefs.GetString("CurrentBoard", ""));
		Assert.True(game.Saw("scene FreeKick"));
		// The goal post board in the pro edition turns the glowTarget renderer on.
		Assert.True(Play.Pro("BtnGoalPost").Saw("renderer glowTarget on"));
	}
}
