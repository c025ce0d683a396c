/*
 * Drives the main menu. Start counts launches, may show the rate prompt, resets the time scale and
 * the current board, syncs the sound toggle, and sets up pro styling or ads. Mode buttons store a
 * board name under CurrentBoard, play buttons_going and remember a scene. LoadLevel loads that
 * scene when called and does nothing before a button has chosen one.
 */
using UnityEngine;

public class GuiMenuButton : MonoBehaviour {

	public bool proVersion;	
	public GameObject proObj;	
	public GameObject soundBtn;	
	public GameObject rateMenu;
	public GameObject wallKickBtn;
	public GameObject goalPostBtn;
	
	private bool isStart;		
	private string loadLevel = string.Empty;
		
	void Start (){
		
		int count = PlayerPrefs.GetInt("PlayCount", 0);
		int rated = PlayerPrefs.GetInt("AlreadyRated", 0);
		
		count++;		
		PlayerPrefs.SetInt("PlayCount",count);
		
		if(rated == 0)
		{
			// The rate prompt slides on screen only on the 3rd, 10th, 15th, 25th and 50th launch,
			// and never after BtnRate has set AlreadyRated.
			if(count == 3 || count == 10 || count == 15 || count == 25 || count == 50)
			{
				rateMenu.transform.localPosition = new Vector3(0,0,0);
			}
		}
		
		Time.timeScale = 1;				
		// -1 is the value Unity defines as SleepTimeout.NeverSleep, which keeps the screen from
		// dimming.
		Screen.sleepTimeout = -1;
		// Cleared here, so the board read in the game scene comes from the button pressed on this
		// menu.
		PlayerPrefs.SetString("CurrentBoard",string.Empty);	
		animation.Stop();
		animation.Play("buttons_coming");
		
		AudioListener.volume = PlayerPrefs.GetFloat("Sound", 1);
		
		// isStart is still false at this point, so BtnSound only returns. These branches just set
		// the checkbox from the stored volume.
		if(PlayerPrefs.GetFloat("Sound", 1) == 1){
			soundBtn.GetComponent<UICheckbox>().isChecked = true;
			BtnSound();
		}
		
		else{
			soundBtn.GetComponent<UICheckbox>().isChecked = false;
			BtnSound();
		}
		
		isStart = true;
		
		// Pro builds show the pro badge and recolour the wall kick and goal post buttons red.
		// Other builds remove the banner and cache an interstitial if none is cached yet.
		if(proVersion)
		{
			proObj.GetComponent<UISprite>().enabled = true;
			wallKickBtn.GetComponent<UIButton>().hover = new Color(211/255f,25/255f,33/255f,1);
			wallKickBtn.GetComponent<UIButton>().pressed = new Color(101/255f,11/255f,15/255f,1);
			wallKickBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "WALL KICK";
			wallKickBtn.transform.FindChild("Background").GetComponent<UISlicedSprite>().color = new Color(180/255f,20/255f,26/255f,1);
			
			goalPostBtn.GetComponent<UIButton>().hover = new Color(211/255f,25/255f,33/255f,1);
			goalPostBtn.GetComponent<UIButton>().pressed = new Color(101/255f,11/255f,15/255f,1);
			goalPostBtn.transform.FindChild("Label").GetComponent<UILabel>().text = "GOAL POST";
			goalPostBtn.transform.FindChild("Background").GetComponent<UISlicedSprite>().color = new Color(180/255f,20/255f,26/255f,1);
		}
		
		else
		{
			GameObject.Find("AdMobAndroidBanner").GetComponent<AdMobAndroidAdapter>().destroyBanner();
			
			if(!ChartBoostAndroid.hasCachedInterstitial(null))
			{
				ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
				ChartBoostAndroid.cacheInterstitial(null);
			}
		}
	}
		
	void BtnArcade(){
		PlayerPrefs.SetString("CurrentBoard","ARCADE");
		animation.Play("buttons_going");
		loadLevel = "FreeKick";
	}
	
	void BtnTimeAttack(){
		PlayerPrefs.SetString("CurrentBoard","TIME ATTACK");
		animation.Play("buttons_going");
		loadLevel = "FreeKick";
	}
	
	/// <summary>
	/// Wall kick and goal post start a game only in pro builds. Otherwise they open the pro store
	/// page.
	/// </summary>
	void BtnBlock(){
		if(proVersion)
		{
			PlayerPrefs.SetString("CurrentBoard","WALL KICK");
			animation.Play("buttons_going");	
			loadLevel = "FreeKick";
		}
		
		else
			Application.OpenURL("http://gamecenter.solnozo.example/go.php?platform="+Application.platform+"&id=net.solnozo.footballpro&action=details");
	}
	
	void BtnGoalPost(){
		if(proVersion)
		{
			PlayerPrefs.SetString("CurrentBoard","GOAL POST");
			animation.Play("buttons_going");	
			loadLevel = "FreeKick";
		}
		
		else
			Application.OpenURL("http://gamecenter.solnozo.example/go.php?platform="+Application.platform+"&id=net.solnozo.footballpro&action=details");
	}
	
	void BtnHighScore(){
		animation.Play("buttons_going");
		loadLevel = "Scores";
	}	
	
	void BtnRate(){				
		PlayerPrefs.SetInt("AlreadyRated",1);		
		// Both the rate and cancel buttons hide the prompt by moving it 1000 units left, which
		// reverses showing it at the origin.
		rateMenu.transform.localPosition = new Vector3(-1000,0,0);	
		
		if(proVersion)
			Application.OpenURL("http://gamecenter.solnozo.example/go.php?platform="+Application.platform+"&id=net.solnozo.footballpro&action=rate&deviceid="+SystemInfo.deviceUniqueIdentifier);
		else
			Application.OpenURL("http://gamecenter.solnozo.example/go.php?platform="+Application.platform+"&id=net.solnozo.football&action=rate&deviceid="+SystemInfo.deviceUniqueIdentifier);
	}
	
	void BtnRateCancel(){	
		rateMenu.transform.localPosition = new Vector3(-1000,0,0);			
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
	
	void LoadLevel(){
		// Does nothing until a button has set loadLevel.
		if(loadLevel != string.Empty)
			Application.LoadLevel(loadLevel);
	}
	
	void Update(){
		if (Input.GetKeyUp(KeyCode.Escape)) 
		{
			Application.Quit();
		}
	}
}
