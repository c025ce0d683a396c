using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play {
	// A game started at the menu, Random seeded, a board's button clicked and the next scene's first frame.
	public static Game Board(string button, int seed = 1, Action<string> built = null) {
		Game game = new Game(null, built);
		UnityEngine.Random.seed = seed;
		game.Do("click " + button);
		game.Do("wait 0.02");
		return game;
	}

	// The pro edition, set by the test's own call on the scenes' scripts.
	public static Game Pro(string button) {
		return Board(button, 1, scene => {
			if (scene == "MainMenu") GameObject.Find("GUI").GetComponent<GuiMenuButton>().proVersion = true;
			if (scene == "FreeKick") Main.proVersion = true;
		});
	}

	// A flick from the lower third up past a third of the height, released at top; the shot plays out.
	public static void Shoot(this Game game, int x = 640, int top = 450) {
		game.Do("touch 640 100");
		game.Do("move 640 200");
		game.Do("move " + x + " 300");
		game.Do("move " + x + " " + top);
		game.Do("release");
		game.Do("wait 1.8");
	}

	public static bool Saw(this Game game, string what) {
		return game.Seen.Any(line => line.EndsWith("  " + what));
	}

	public static int Count(this Game game, string what) {
		return game.Seen.Count(line => line.EndsWith("  " + what));
	}

	public static string Label(string name) {
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	public static MainScript Main {
		get { return GameObject.Find("MainScript").GetComponent<MainScript>(); }
	}

	public static object Private(object script, string name, params object[] args) {
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
		FieldInfo field = script.GetType().GetField(name, flags);
		return field != null ? field.GetValue(script) : script.GetType().GetMethod(name, flags).Invoke(script, args);
	}
}
