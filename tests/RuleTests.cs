/*
 * Checks the scoring and keeper rules directly, by placing hedef2 and sending trigger and
 * collision messages to the goal objects. It also calls ShootEnd and invokes the private
 * calculateKeeperAnimation by reflection. Some tests instead feed flicks through Game and read the
 * aim and wall changes that follow. Messages and score are read from UI labels after each step.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests {
	static void Aim(string transform, float x, float y) {
		// Places a named transform at depth 30.5, the goal-plane depth used in every case here.
		GameObject.Find(transform).transform.position = new Vector3(x, y, 30.5f);
	}

	[Fact]
	public void ArcadeZonesScoreByTheCrossingPoint() {
		Board("BtnArcade");
		Collider ball = GameObject.Find("Ball").GetComponent<Collider>();
		// Zone points grow away from the centre in x and y: 10 in the middle, 30 at the edges, 90
		// in the far corner.
		var zones = new[] { (0f, 1f, "[FFFFFF]10"), (3.2f, 0.5f, "[22FF00]30x1"), (1.8f, 2f, "[22FF00]30x1"),
			(3.2f, 1.2f, "[22FF00]60x1"), (2.5f, 2f, "[22FF00]60x1"), (3.2f, 2f, "[22FF00]90x1") };
		foreach (var (x, y, message) in zones) {
			// shootEnded is cleared so each sent trigger is scored as a new shot.
			Main.shootEnded = false;
			Aim("hedef2", x, y);
			GameObject.Find("target").SendMessage("OnTriggerEnter", ball);
			Assert.Equal(message, Label("message"));
		}
		Assert.Equal("00370", Label("score"));
	}

	[Fact]
	public void GoalPostZonesScoreByTheContactPoint() {
		Pro("BtnGoalPost");
		var zones = new[] { (0f, 2f, "[22FF00]30x1"), (1.5f, 1f, "[22FF00]30x1"), (1.5f, 2f, "[22FF00]60x1"),
			(3f, 1f, "[22FF00]60x1"), (3f, 2f, "[22FF00]90x1") };
		foreach (var (x, y, message) in zones) {
			// A Collision built by hand with one contact point on the goal plane.
			var contact = new Collision { contacts = new[] { new ContactPoint { point = new Vector3(x, y, 30.5f) } } };
			GameObject.Find("goalPost").SendMessage("OnCollisionEnter", contact);
			Assert.Equal(message, Label("message"));
		}
	}

	[Fact]
	public void TimeAttackRingsScoreByTheDistanceFromTheTarget() {
		Game game = Board("BtnTimeAttack");
		GoalTarget target = GameObject.Find("target").GetComponent<GoalTarget>();
		// Each reset puts the target in the middle two thirds across and the lower half up, in goal heights.
		for (int reset = 0; reset < 3; reset++) {
			// The target stays within ±7.4/2.4/3, about ±1.028, across and between 0 and 0.5 up.
			Assert.InRange(target.konum.x, -7.4f / 2.4f / 3, 7.4f / 2.4f / 3);
			Assert.InRange(target.konum.y, 0, 0.5f);
			game.Shoot(1200);
		}
		// Pinning konum makes the ring depend only on hedef2's x.
		target.konum = new Vector2(0, 0.5f);
		Collider ball = GameObject.Find("Ball").GetComponent<Collider>();
		// Crossings farther from the target earn 3, 2 and 1 seconds, then a plain goal, each with
		// its own sound.
		var rings = new[] { (0.7f, "[22FF00]+3 SECONDS", "yellow"), (1.5f, "[22FF00]+2 SECONDS", "red"),
			(2.3f, "[22FF00]+1 SECONDS", "blue"), (2.5f, "[FFFFFF]GOAL", "goal") };
		foreach (var (x, message, sound) in rings) {
			Main.shootEnded = false;
			Aim("hedef2", x, 1.2f);
			GameObject.Find("target").SendMessage("OnTriggerEnter", ball);
			Assert.Equal(message, Label("message"));
			Assert.True(game.Saw("sound " + sound));
		}
	}

	[Fact]
	public void ScoreIsZoneTimesThirtyPlusTenPerStarTimesLevelDoubledByX2() {
		Board("BtnArcade");
		// Zone 2 with a value of 0.5 gives 70, that is 2 × 30 plus 10.
		Main.ShootEnd(2, 0.5f);
		Assert.Equal("00070", Label("score"));
		Main.x2.GetComponent<x2Script>().hit = true;
		// With the x2 hit flag set, the message gains x2 and the score rises by 240 to 00310.
		Main.ShootEnd(3, 1);
		Assert.Equal("[22FF00]90x1x2", Label("message"));
		Assert.Equal("00310", Label("score"));
	}

	[Fact]
	public void KeeperZonesFollowThePredictedCrossing() {
		Board("BtnArcade");
		var zones = new[] { (0f, 2f, "yukari"), (0.5f, 2f, "yukari"), (0f, 1f, "one"), (0f, 0.3f, "asagi"),
			(-1f, 0.5f, "yakin_sag"), (-1f, 1.2f, "yakin_90_sag"), (1f, 0.5f, "yakin_sol"), (1f, 1.2f, "yakin_90_sol"),
			(-2f, 2f, "uzak_90_sag"), (-2f, 1f, "uzak_sag"), (-2f, 0.3f, "orta_sag"), (-3f, 0.3f, "uzak_sag"),
			(2f, 2f, "uzak_90_sol"), (2f, 1f, "uzak_sol"), (2f, 0.3f, "orta_sol"), (3f, 0.3f, "uzak_sol"),
			(-5f, 1f, "bakis_sag"), (5f, 1f, "bakis_sol"), (31f, 1f, "") };
		// Each predicted crossing maps to one keeper animation name, and x = 31 lies outside every
		// zone, giving an empty name.
		foreach (var (x, y, animation) in zones) {
			Assert.Equal(animation, Private(Main, "calculateKeeperAnimation", new Vector2(x, y)));
		}
	}

	[Fact]
	public void TheShotAimsByTheLastThreeFingerMoves() {
		Game game = Board("BtnArcade");
		Transform hedef = GameObject.Find("hedef").transform;
		// Only the last three moves set the aim: a straight line at x 900 aims at 0, 10 px per
		// step aims at 1.2, 50 px at 3.68, and its mirror at −3.68.
		var flicks = new[] { (new[] { "900 110", "900 150", "900 190", "900 250" }, 0f),
			(new[] { "650 110", "660 160", "670 260" }, 1.2f),
			(new[] { "690 110", "740 160", "790 260" }, 3.68f),
			(new[] { "590 110", "540 160", "490 260" }, -3.68f) };
		foreach (var (moves, aim) in flicks) {
			game.Do("touch 640 60");
			foreach (string move in moves) game.Do("move " + move);
			Assert.Equal(aim, hedef.position.x, 3);
			game.Do("release");
			game.Do("wait 1.8");
		}
	}

	[Fact]
	public void LevelsRaiseTheWallTheTargetAndTheKeeper() {
		Game game = Pro("BtnBlock");
		GoalTarget target = GameObject.Find("target").GetComponent<GoalTarget>();
		for (int level = 1; level <= 7; level++) {
			Assert.Equal(level, Main.level);
			Assert.Equal(level.ToString("00"), Label("level"));
			game.Shoot();
			// The wall has 1 player up to level 2, 2 from level 3 to 5 and 3 from level 6, counted
			// after each level's first goal.
			Assert.Equal(level > 5 ? 3 : level > 2 ? 2 : 1, Main.footballers.Count);
			for (int goal = 0; goal < 9; goal++) game.Shoot();
		}
		Assert.Equal(7, game.Count("animation levelUp"));
		Assert.Equal(0.007f, target.hiz, 5);
		// After seven level-ups the target's hiz is 0.007 and its boyut is 2 − 7 × 0.12 = 1.16.
		Assert.Equal(2 - 7 * 0.12f, target.boyut, 4);
		Assert.True(game.Saw("texture goalkeeper_b: goalkeeper_red") && game.Saw("texture goalkeeper_b: goalkeeper_black"));
		Assert.Equal(2, game.Count("animation upgraded"));

		// From level 6 the keeper dives for the midpoint of the aim and the predicted crossing.
		Transform hedef = GameObject.Find("hedef").transform, hedef2 = GameObject.Find("hedef2").transform;
		game.Do("touch 640 100");
		game.Do("move 640 300");
		game.Do("wait 0.24");
		// Curving the ball after 0.24 s moves hedef away from hedef2, so their midpoint calls for
		// a different dive.
		for (int x = 700; x < 750; x += 10) game.Do("move " + x + " 300");
		int before = game.Seen.Count;
		while (!game.Seen.Skip(before).Any(line => line.Contains("animation goalKeeper"))) game.Do("wait 0.02");
		Vector2 midpoint = new Vector2((hedef.position.x + hedef2.position.x) / 2, (hedef.position.y + hedef2.position.y) / 2);
		string dive = (string)Private(Main, "calculateKeeperAnimation", midpoint);
		Assert.NotEqual(dive, Private(Main, "calculateKeeperAnimation", (Vector2)hedef2.position));
		Assert.EndsWith("animation goalKeeper " + dive, game.Seen.Last());
	}
}
