/*
 * SendScore posts the saved player name, the score and the board without waiting for a reply, then
 * loads the Scores scene.
 */
using UnityEngine;

public class ScoresSend : MonoBehaviour {
	
	public string url = "http://gamecenter.solnozo.example/scores.php";
	
	public void SendScore(int score, string board){
		WWWForm form = new WWWForm();
		form.AddField("name", PlayerPrefs.GetString("PlayerName", string.Empty));
		form.AddField("score", score);
		form.AddField("board", board);
		new WWW(url, form);
		
		Application.LoadLevel("Scores");
	}
	
	// Keeps the board's ten best local scores, highest first, for the Scores scene.
	public void WriteLocalScore(int score, string board){
		for(int i = 0; i < 10; i++)
		{
			int old = PlayerPrefs.GetInt(board + "_LocalScore" + i, 0);
			// A higher score takes the slot and the old one moves down; for example, slots 9, 7, 5
			// with 8 become 9, 8, 7, 5.
			if(score > old)
			{
				PlayerPrefs.SetInt(board + "_LocalScore" + i, score);
				score = old;
			}
		}
	}
}
