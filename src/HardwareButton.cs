/*
 * Maps Escape, the Android back key, and the Menu key onto MainScript on the same object. Escape
 * returns to MainMenu when paused, replays after the game ends, and otherwise pauses. Menu pauses
 * only during play.
 */
using UnityEngine;

public class HardwareButton : MonoBehaviour {
	
	public GameObject loadingObj;
	public GameObject gameOverObj;
	public GameObject gamePauseObj;
	
	void Update(){
		if (Input.GetKeyUp(KeyCode.Escape)) 
		{
			if(transform.GetComponent<MainScript>().gamePaused)
			{
				// The pause and game-over cameras and their input are switched off first, so only
				// the loading view shows while the scene loads.
				gameOverObj.camera.enabled = false;
				gameOverObj.GetComponent<UICamera>().enabled = false;
				
				gamePauseObj.camera.enabled = false;
				gamePauseObj.GetComponent<UICamera>().enabled = false;
				
				loadingObj.camera.enabled = true;
				loadingObj.GetComponent<UICamera>().enabled = true;
				
				Application.LoadLevel("MainMenu");
			}
			
			else if(transform.GetComponent<MainScript>().gameEnded)
			{
				transform.GetComponent<MainScript>().Replay();
			}
			
			else
			{
				transform.GetComponent<MainScript>().Pause();	
			}
		}
		
		if (Input.GetKeyUp(KeyCode.Menu) && !transform.GetComponent<MainScript>().gamePaused && !transform.GetComponent<MainScript>().gameEnded)
		{		
			transform.GetComponent<MainScript>().Pause();			
		}
	}
}
