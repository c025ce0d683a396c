/*
 * On the GOAL POST board, scores a collision by its contact point, shows the plus icon there,
 * glows the target green and passes the score to MainScript.ShootEnd. Reset restores the blue
 * glow.
 */
using UnityEngine;
using Holoville.HOTween;

public class GoalPostScript : MonoBehaviour {
	
	public GameObject mainScript;
	public GameObject glowTarget;
	public GameObject iconPlus;		
	public GameObject iconCross;
	public Texture2D glowBlue;
	public Texture2D glowGreen;
	public AudioClip goalSound;
	
	private bool goalPostMode;
	
	private string currentBoard;
	
	private Vector2 kaleScale;
		
	void Start (){
		
		currentBoard = PlayerPrefs.GetString("CurrentBoard","ARCADE");
		
		kaleScale.x = 7.4f;
		kaleScale.y = 2.4f;
		
		if(currentBoard == "GOAL POST")
		{	
			glowTarget.transform.GetComponent<MeshRenderer>().enabled = true;
			goalPostMode = true;
		}
	}

	
	void OnCollisionEnter(Collision collision) {
		if(goalPostMode)
		{
			ContactPoint contact = collision.contacts[0];
			Vector3 pos = contact.point;
			
			int newScore = 1;		
			float starNo = 0;
			
			iconPlus.transform.position = new Vector3(pos.x, pos.y, 30.7f);
			iconPlus.GetComponent<MeshRenderer>().enabled = true;
			
			iconCross.GetComponent<MeshRenderer>().enabled = false;
									
			// With the fixed 7.4 by 2.4 size, |x| > 1.23 with y > 1.6 gives 2, |x| > 2.47 with y >
			// 0.8 gives 2, and |x| > 2.47 with y > 1.6 gives 3. Later tests override earlier ones,
			// and every other contact stays at 1.
			if(Mathf.Abs(pos.x) > ((kaleScale.x/6)*1) && pos.y > ((kaleScale.y/3)*2))
				newScore = 2;		
					
			if(Mathf.Abs(pos.x) > ((kaleScale.x/6)*2) && pos.y > ((kaleScale.y/3)*1))
				newScore = 2;
			
			if(Mathf.Abs(pos.x) > ((kaleScale.x/6)*2) && pos.y > ((kaleScale.y/3)*2))
				newScore = 3;		
			
			starNo = 1;
			 
			audio.PlayOneShot(goalSound, 100);
			
			glowTarget.transform.renderer.material.SetTexture("_MainTex",glowGreen);
			
			mainScript.GetComponent<MainScript>().ShootEnd(newScore, starNo);
		}
	}
	
	public void Reset(){
		glowTarget.transform.renderer.material.SetTexture("_MainTex",glowBlue);
	}
}
