/*
 * Handles the in-game buttons. Pause and resume go through MainScript.Pause and replay goes
 * through MainScript.Replay. Menu loads the MainMenu scene behind the loading camera. Send submits
 * MainScript's score for the current board through ScoresSend once a player name is saved. The
 * sound toggle stores 0 or 1 under the Sound preference and applies it to the listener volume.
 */
using UnityEngine;

public class GuiGameButton : MonoBehaviour {
	
	public GameObject mainScript;
	public GameObject gamePauseObj;
	public GameObject gameOverObj;
	public GameObject gameLoadingObj;
	public GameObject soundBtn;
	public GameObject playerName;
	
	/// <summary>
	/// Stays false until Start finishes, which makes BtnSound a no-op while Start sets the checkbox
	/// from the stored value.
	/// </summary>
	private bool isStart;
	
	private bool proVersion;
	
	void Start (){
			
		AudioListener.volume = PlayerPrefs.GetFloat("Sound", 1);
		
		if(PlayerPrefs.GetFloat("Sound", 1) == 1){
			soundBtn.GetComponent<UICheckbox>().isChecked = true;
			BtnSound();
		}
		
		else{
			soundBtn.GetComponent<UICheckbox>().isChecked = false;
			BtnSound();
		}
		
		isStart = true;
		
		// Read once at Start. It chooses which store-page id the rate and more links use.
		proVersion = mainScript.GetComponent<MainScript>().proVersion;
	}
	
	void BtnName(){
		PlayerPrefs.SetString("PlayerName",playerName.GetComponent<UIInput>().text);
	}
		
	void BtnMenu(){
		gamePauseObj.camera.enabled = false;
		gamePauseObj.GetComponent<UICamera>().enabled = false;
		
		gameOverObj.camera.enabled = false;
		gameOverObj.GetComponent<UICamera>().enabled = false;
		
		gameLoadingObj.camera.enabled = true;
		
		Application.LoadLevel("MainMenu");
	}
		
	void BtnReplay(){
		mainScript.GetComponent<MainScript>().Replay();
	}
	
	void BtnSend(){
		// An empty name, NoName or Tap To Enter counts as no name. In that case the name field is
		// focused instead of sending the score.
		if(PlayerPrefs.GetString("PlayerName",string.Empty) != string.Empty && PlayerPrefs.GetString("PlayerName",string.Empty) != "NoName" && PlayerPrefs.GetString("PlayerName",string.Empty) != "Tap To Enter")
		{		
			gamePauseObj.camera.enabled = false;
			gamePauseObj.GetComponent<UICamera>().enabled = false;
			
			gameOverObj.camera.enabled = false;
			gameOverObj.GetComponent<UICamera>().enabled = false;
			
			gameLoadingObj.camera.enabled = true;		
			
			mainScript.GetComponent<ScoresSend>().SendScore(mainScript.GetComponent<MainScript>().getScore(),PlayerPrefs.GetString("CurrentBoard","ARCADE"));
		}
		
		else
		{			
			playerName.GetComponent<UIInput>().selected = true;
		}
	}
	
	void BtnResume(){
		mainScript.GetComponent<MainScript>().Pause();
	}
	
	void BtnPause(){
		// BtnResume calls the same Pause method. This guard keeps the pause button from acting
		// while the game is paused or after it has ended.
		if(!mainScript.GetComponent<MainScript>().gamePaused && !mainScript.GetComponent<MainScript>().gameEnded)
		{
			mainScript.GetComponent<MainScript>().Pause();
		}
	}
	
	void BtnRate(){
		if(proVersion)
			Application.OpenURL("http://gamecenter.solnozo.example/go.php?platform="+Application.platform+"&id=net.solnozo.footballpro&action=rate");
		else
			Application.OpenURL("http://gamecenter.solnozo.example/go.php?platform="+Application.platform+"&id=net.solnozo.football&action=rate");
	}
	
	void BtnMore(){
		if(proVersion)
			Application.OpenURL("http://gamecenter.solnozo.example/go.php?platform="+Application.platform+"&id=net.solnozo.footballpro&action=more");
		else
			Application.OpenURL("http://gamecenter.solnozo.example/go.php?platform="+Application.platform+"&id=net.solnozo.football&action=more");
	}	
	
	void BtnSound(){
		if(isStart)
		{
			if(soundBtn.GetComponent<UICheckbox>().isChecked)
				PlayerPrefs.SetFloat("Sound", 1f);
			
			else
				PlayerPrefs.SetFloat("Sound", 0f);
			
			AudioListener.volume = PlayerPrefs.GetFloat("Sound", 1);
		}
	}
}
