// Starts the game at MainMenu, reads the player's actions from standard input, one a line, and
// prints what the player would see with the game time. PlayerPrefs stay in PlayerPrefs.txt here.
using System;

public static class Program {
	public static void Main() {
		Game game = new Game("PlayerPrefs.txt");
		int printed = 0;
		string action = string.Empty;
		while (action != null && !game.Quit) {
			game.Do(action);
			while (printed < game.Seen.Count) Console.WriteLine(game.Seen[printed++]);
			action = Console.ReadLine();
		}
	}
}
