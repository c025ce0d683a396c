/*
 * Drives whole play sessions through the Play helpers: each test starts at the menu, clicks a
 * board button, then feeds touches, moves, waits, keys and clicks through Game.Do. It then checks
 * UI labels, PlayerPrefs, transforms and the log lines collected in Game.Seen. Board seeds Random
 * before the click, so the seed passed decides where the x2 pickup, the saniye bonus and the time
 * attack target appear. Objects are looked up with GameObject.Find after each board starts,
 * because every test shares one static world.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests {
	[Fact]
	public void EachBoardStartsWithItsBallsOrItsClockAndTheTutorial() {
		Game game = Board("BtnArcade");
		Assert.Equal("Ball Left", Label("time_label"));
		// Arcade shows balls left instead of a clock, and a fresh board has 13.
		Assert.Equal("13", Label("timeLeft"));
		Assert.True(game.Saw("tutorialPanel shown"));
		game = Board("BtnTimeAttack");
		Assert.Equal("Time Left", Label("time_label"));
		// Saw matches the end of a logged label line, colour tags included, so this checks the
		// clock's first value of one minute.
		Assert.True(game.Saw("label timeLeft: [22FF00]01:00[-]"));
		game.Do("wait 1");
		// One second of waiting takes 01:00 to 00:59, so the clock runs on the game time that the
		// waits advance.
		Assert.Equal("[22FF00]00:59[-]", Label("timeLeft"));
	}

	[Fact]
	public void AFlickShootsTheKeeperDivesAndAFingerInFlightCurvesTheBall() {
		Game game = Board("BtnArcade");
		game.Do("touch 640 100");
		game.Do("move 640 200");
		game.Do("move 640 300");
		// The shot sound is already logged after the second upward move, before any release.
		Assert.True(game.Saw("sound shot"));
		// After 0.1 s the ball is in flight, and a 60 px sideways move now shifts hedef by 2 units
		// and turns the ball mesh.
		game.Do("wait 0.1");
		Transform hedef = GameObject.Find("hedef").transform;
		float aim = hedef.position.x;
		Transform mesh = GameObject.Find("Ball").transform.Find("ball");
		Quaternion roll = mesh.localRotation;
		game.Do("move 700 300");
		Assert.Equal(aim + 2, hedef.position.x, 3);
		Assert.NotEqual(roll, mesh.localRotation);
		game.Do("release");
		game.Do("wait 1.8");
		// The keeper has played some goalKeeper animation other than the one ending in hazir.
		Assert.Contains(game.Seen, line => line.Contains("animation goalKeeper ") && !line.EndsWith("hazir"));
	}

	[Fact]
	public void AGoalScoresInEachBoard() {
		// Shoot's default straight flick scores 10, which also becomes the high score stored under
		// the board-prefixed key.
		Board("BtnArcade").Shoot();
		Assert.Equal("00010", Label("score"));
		Assert.Equal("00010", Label("hscore"));
		Assert.Equal(10, PlayerPrefs.GetInt("ARCADE_HighScore", 0));
		// Seed 4 places the time attack target so that the straight shot earns three seconds.
		Board("BtnTimeAttack", 4).Shoot();
		Assert.Equal("[22FF00]+3 SECONDS", Label("message"));
		Game game = Pro("BtnBlock");
		Assert.Single(Main.footballers);
		game.Shoot();
		Assert.Equal("[FFFFFF]10", Label("message"));
		// The message shows a 30 zone, yet the score label reaches 00040 after this one goal.
		Pro("BtnGoalPost").Shoot();
		Assert.Equal("[22FF00]30x1", Label("message"));
		Assert.Equal("00040", Label("score"));
	}

	[Fact]
	public void AShotThroughX2DoublesTheGoalAndTheBonusSecondsGoOnTheClock() {
		// Seed 2 puts the x2 pickup on the straight path, so the 10-point goal scores 20.
		Game game = Board("BtnArcade", 2);
		Assert.True(game.Saw("animation x2"));
		game.Shoot();
		Assert.Equal("[FFFFFF]10x2", Label("message"));
		Assert.Equal("00020", Label("score"));
		game = Board("BtnTimeAttack", 0);
		Assert.True(game.Saw("animation saniye"));
		// The private timer field is read before the shot so the gain can be checked exactly, to
		// three decimals.
		float clock = (float)Private(Main, "timer");
		game.Shoot();
		Assert.Equal("[22FF00]+6 SECONDS", Label("message"));
		Assert.Equal(clock + 6, (float)Private(Main, "timer"), 3);
	}

	[Fact]
	public void AMissSpendsABallAndTheNextKickIsFromANewSpot() {
		Game game = Board("BtnArcade");
		Vector3 spot = GameObject.Find("Ball").transform.position;
		// An end x of 1200 bends the flick far to the side, so the shot misses and costs one of
		// the 13 balls.
		game.Shoot(1200);
		Assert.True(game.Saw("label message: [FF0000]MISS!!") && game.Saw("sound miss"));
		Assert.Equal("12", Label("timeLeft"));
		Vector3 next = GameObject.Find("Ball").transform.position;
		Assert.True(Vector3.Distance(spot, next) > 0.1f);
		// The next kick starts from a new spot, and ballStart sits on that same spot.
		Assert.Equal(0, Vector3.Distance(next, GameObject.Find("ballStart").transform.position), 3);
	}

	[Fact]
	public void ThirteenMissesEndTheGameAndEachReplayGivesThirteenBalls() {
		Game game = Board("BtnArcade");
		// One goal first, so the final score is 10, then 13 misses use up every ball.
		game.Shoot();
		for (int i = 0; i < 13; i++) game.Shoot(1200);
		Assert.True(Main.gameEnded && game.Saw("camera GameOverCamera on"));
		Assert.Equal("10", Label("player_score"));
		Assert.Equal("10", Label("high_score"));
		Assert.Equal(10, PlayerPrefs.GetInt("ARCADE_LocalScore0", 0));
		Assert.Equal(1, game.Count("interstitial shown"));
		// Escape on the game-over screen starts a new game with 13 balls.
		game.Do("key Escape");
		Assert.Equal("13", Label("timeLeft"));
		for (int i = 0; i < 13; i++) game.Shoot(1200);
		game.Do("click BtnReplay");
		Assert.False(Main.gameEnded);
		Assert.Equal("13", Label("timeLeft"));
		// Replay from the pause screen while a shot is in the air.
		game.Do("touch 640 100");
		game.Do("move 640 300");
		// Pausing with the shot still in the air and replaying must still leave 13 balls, so the
		// unfinished shot costs nothing after the replay.
		game.Do("click BtnPause");
		game.Do("click BtnReplay");
		Assert.Equal("13", Label("timeLeft"));
	}

	[Fact]
	public void TimeAttackEndsOnceWhenTheClockRunsOutAndEscapeReplays() {
		// Seed 4 lets the shot earn three seconds, and 70 s of waiting is enough to run the longer
		// clock out.
		Game game = Board("BtnTimeAttack", 4);
		game.Shoot();
		int score = Main.score;
		game.Do("wait 70");
		Assert.Equal(1, game.Count("camera GameOverCamera on"));
		Assert.Equal(1, game.Count("interstitial shown"));
		Assert.Equal(score, PlayerPrefs.GetInt("TIME ATTACK_LocalScore0", 0));
		// Only one local score row is written, so the game ends exactly once.
		Assert.Equal(0, PlayerPrefs.GetInt("TIME ATTACK_LocalScore1", 0));
		Assert.Equal("[CC0000]00:00[-]", Label("timeLeft"));
		game.Do("key Escape");
		game.Do("wait 0.02");
		// The new game has taken one 0.02 s frame, and 59.98 s shows as 00:59, so shown seconds
		// are cut down, not rounded.
		Assert.Equal("[22FF00]00:59[-]", Label("timeLeft"));
	}

	[Fact]
	public void ClockTurnsYellowUnderThirtySecondsAndRedUnderTen() {
		Game game = Board("BtnTimeAttack");
		game.Do("wait 31");
		// 60 − 0.02 − 31 leaves 28.98 s, shown as 00:28 in the middle colour, and 21 s more leaves
		// 7.98 s, shown as 00:07.
		Assert.StartsWith("[BBAA00]00:28", Label("timeLeft"));
		game.Do("wait 21");
		Assert.StartsWith("[CC0000]00:07", Label("timeLeft"));
	}

	[Fact]
	public void PauseAndResumeStopTheClockAndTheKeysPauseOrLeave() {
		Game game = Board("BtnTimeAttack");
		game.Do("click BtnPause");
		Assert.True(Main.gamePaused && game.Saw("camera PauseCamera on"));
		string clock = Label("timeLeft");
		game.Do("wait 2");
		// While paused, 2 s of waiting leaves the clock label unchanged.
		Assert.Equal(clock, Label("timeLeft"));
		game.Do("click BtnResume");
		Assert.False(Main.gamePaused);
		game.Do("key Menu");
		Assert.True(Main.gamePaused);
		game.Do("click BtnResume");
		// Escape pauses a running game and leaves for the menu when the game is already paused.
		game.Do("key Escape");
		Assert.True(Main.gamePaused);
		game.Do("key Escape");
		Assert.True(game.Saw("scene MainMenu"));
	}

	[Fact]
	public void ANameIsNeededToSendTheScoreThenScoresLoads() {
		Game game = Board("BtnArcade");
		game.Do("click BtnSend");
		game.Do("type NoName");
		game.Do("click BtnSend");
		game.Do("type Tap To Enter");
		game.Do("click BtnSend");
		// An empty name, NoName and Tap To Enter are each refused by selecting the name input
		// again, three times in all.
		Assert.Equal(3, game.Count("input NameInput selected"));
		game.Do("type Ali");
		// A bare type command submits the name typed so far, which is saved under PlayerName.
		game.Do("type");
		Assert.Equal("Ali", PlayerPrefs.GetString("PlayerName", ""));
		game.Do("click BtnSend");
		// Exactly one request goes out, the send made after a name was set, with score 0 because
		// no shot was taken.
		Assert.Equal(1, game.Seen.Count(line => line.Contains("request")));
		Assert.True(game.Saw("request http://gamecenter.solnozo.example/scores.php name=Ali&score=0&board=ARCADE"));
		Assert.True(game.Saw("scene Scores"));
	}

	[Fact]
	public void InGameButtonsRateMoreSoundAndMenu() {
		Game game = Board("BtnArcade");
		game.Do("click BtnRate");
		game.Do("click BtnMore");
		Assert.True(game.Saw("open http://gamecenter.solnozo.example/go.php?platform=Android&id=net.solnozo.football&action=rate"));
		Assert.True(game.Saw("open http://gamecenter.solnozo.example/go.php?platform=Android&id=net.solnozo.football&action=more"));
		game.Do("click BtnSound");
		// The sound toggle saves 0 and mutes the listener.
		Assert.Equal(0, PlayerPrefs.GetFloat("Sound", 1));
		Assert.Equal(0, AudioListener.volume);
		game.Do("click BtnMenu");
		Assert.True(game.Saw("camera LoadingCamera on") && game.Saw("scene MainMenu"));
	}

	[Fact]
	public void TheCameraFollowsTheBallAndGoesBackForTheNextKick() {
		Game game = Board("BtnArcade");
		Transform camera = GameObject.Find("Main Camera").transform;
		Vector3 start = camera.position;
		game.Do("touch 640 100");
		game.Do("move 640 300");
		game.Do("wait 0.5");
		Vector3 ball = GameObject.Find("Ball").transform.position;
		// After 0.5 s of flight the camera is more than half a unit closer to the ball than it was
		// at the start.
		Assert.True(Vector3.Distance(camera.position, ball) < Vector3.Distance(start, ball) - 0.5f);
		game.Do("release");
		game.Do("wait 1.5");
		// Once the shot is over, the camera is back on camStart to three decimals.
		Assert.Equal(0, Vector3.Distance(camera.position, GameObject.Find("camStart").transform.position), 3);
	}

	[Fact]
	public void TheHudIsScaledToTheScreen() {
		Board("BtnArcade");
		// The HUD's y scale equals the 1280/720 aspect, about 1.7778, checked to four places.
		Assert.Equal(1280 / 720f, GameObject.Find("HUD").transform.localScale.y, 4);
	}
}
