/*
 * Scores a shot that enters this trigger and, on TIME ATTACK, draws a moving target by sliding the
 * material's texture. FixedUpdate steps konum by hiz, bounces it inside the goal and maps it to a
 * texture offset and scale. OnTriggerEnter scores hedef2's position, using distance rings on TIME
 * ATTACK or fixed zones on ARCADE and WALL KICK, then calls MainScript.ShootEnd. On GOAL POST it
 * does nothing.
 */
using UnityEngine;
using Holoville.HOTween;

public class GoalTarget : MonoBehaviour {
	#region Public variables
	public GameObject mainScript;
	public Vector2 konum;
	public bool changePos;
	public Texture targetTexture; 
	public Texture targetYellow; 
	public Texture targetRed; 
	public Texture targetBlue; 
	public Texture targetNull; 
	public Texture targetArcade; 
	public GameObject hedef2;
	public GameObject iconPlus;		
	public GameObject iconCross;	
	public AudioClip yellowSound;
	public AudioClip redSound;
	public AudioClip blueSound;	
	public AudioClip goalSound;
	public float boyut = 1; 
	public float sariOran = 0.33333f;
	public float kirmiziOran = 0.66666f;		
	public float hiz = 0.002f; 
	#endregion
	#region INTERNAL variables
	private int xYon = -1;	
	private int yYon = -1;
	private float sariGen;
	private float kirmiziGen;
	private float maviGen;
	private string currentBoard;
	private float oran;
	private Vector2 kaleScale;
	#endregion
	#region Mono methods
	void Start (){
		currentBoard = PlayerPrefs.GetString("CurrentBoard","ARCADE");
		// Goal width and height in world units are ten times the x and z scale. oran is width over
		// height, so konum.x is measured in goal heights.
		kaleScale.x = this.transform.localScale.x * 10;
		kaleScale.y = this.transform.localScale.z * 10;
		oran = (this.transform.localScale.x)/(this.transform.localScale.z);
		
		if(currentBoard == "TIME ATTACK")
		{	
			TargetReset();	
		}
	}
	
	public void TargetReset (){
		// A new position falls within the middle two thirds across and the lower half up, in goal
		// heights as targetPoint reads konum.
		konum.x = Random.Range(-(kaleScale.x/3),kaleScale.x/3)/kaleScale.y;						
		konum.y =  Random.Range(0,kaleScale.y/2)/kaleScale.y;
		renderer.material.SetTexture("_MainTex",targetTexture);	
	}
		
	void FixedUpdate()	{
		if(currentBoard == "TIME ATTACK")
		{
			if(changePos)
			{
				konum.x += xYon * hiz;			
				konum.y += yYon * hiz;
			}						
			// These are ring radii in world units. With kaleScale.y 2.4, boyut 1 and the default
			// ratios, maviGen is 1.2, kirmiziGen is about 0.8 and sariGen is about 0.4.
			maviGen = kaleScale.y/2 * boyut;			
			kirmiziGen = maviGen * kirmiziOran;			
			sariGen = maviGen * sariOran;
			// halfYellow is half the yellow ring in texture units. Clamping konum to these bounds and
			// flipping the step direction makes the target bounce off the edges.
			float halfYellow = (boyut * sariOran)/2;
			
			if (konum.x > (oran/2) - halfYellow){
				konum.x = (oran/2) - halfYellow;						
				xYon = -xYon ;
			}
			
			if(konum.x < -((oran/2) - halfYellow)){
				konum.x = -((oran/2) - halfYellow);						
				xYon = -xYon;
			}	
			
			if (konum.y > 1 - halfYellow){
				konum.y = 1 - halfYellow;
				yYon = -yYon;
			}
			
			if(konum.y < halfYellow){
				konum.y = halfYellow;
				yYon = -yYon ;
			}
			
			Vector2 vektor;
			vektor.x = (konum.x - (oran/2)) / boyut + 0.5F;			
			vektor.y = (konum.y - 1) / boyut + 0.5F;	
			
			// Tiling oran/boyut across and 1/boyut up keeps the texture's aspect on a goal that is
			// oran times wider than it is high, and a larger boyut shows a larger target. With
			// boyut 1 and konum (0, 0.5), the offset is (0.5 - oran/2, 0).
			renderer.material.SetTextureScale ("_MainTex", new Vector2(1/boyut * oran , 1/boyut));					
			renderer.material.SetTextureOffset("_MainTex",vektor);
		}
	}
		
	public void OnTriggerEnter(Collider coll){
		// Skips scoring while MainScript's shootEnded flag is set.
		if(mainScript.GetComponent<MainScript>().shootEnded)
			return;
		
		Vector2 vektor = targetPoint();
		Vector3 objektPos;						
		
		objektPos.x = vektor.x;			
		objektPos.y = vektor.y;						
		objektPos.z = transform.position.z;
		
		float posx =  hedef2.transform.position.x;
		float posy =  hedef2.transform.position.y;
		
		int newScore = 0;		
		float starNo = 0;
		
		if(currentBoard != "GOAL POST")
		{
			// The plus icon pops up at hedef2's x and y, growing from 0.02 to 0.07 over 0.3
			// seconds, and the cross is hidden.
			iconPlus.transform.localScale = new Vector3(0.02f,0.02f,0.02f);		
			iconPlus.transform.position = new Vector3(posx, posy, 30.7f);
			iconPlus.GetComponent<MeshRenderer>().enabled = true;		
			HOTween.To(iconPlus.transform, 0.3f, "localScale", new Vector3(0.07f,0.07f,0.07f));		
			iconCross.GetComponent<MeshRenderer>().enabled = false;
		
			if(currentBoard == "TIME ATTACK")
			{		
				// Rings are tested smallest first. With the radii above, a distance of 0.3 gives 3
				// and a starNo of 0.1, the margin left inside the ring. Past maviGen, both the
				// score and starNo stay 0.
				if(Mathf.Abs(Vector3.Distance(hedef2.transform.position,objektPos)) <= sariGen)
				{
					newScore = 3;				
					starNo = sariGen - Mathf.Abs(Vector3.Distance(hedef2.transform.position,objektPos));					
				}
				
				else if(Mathf.Abs(Vector3.Distance(hedef2.transform.position,objektPos)) <= kirmiziGen)
				{	
					newScore = 2;				
					starNo = kirmiziGen - Mathf.Abs(Vector3.Distance(hedef2.transform.position,objektPos));		
				}
				
				else if(Mathf.Abs(Vector3.Distance(hedef2.transform.position,objektPos)) <= maviGen)
				{
					newScore = 1;				
					starNo = maviGen - Mathf.Abs(Vector3.Distance(hedef2.transform.position,objektPos));				
				}
				
				if(newScore == 3)
				{
					renderer.material.SetTexture("_MainTex",targetYellow);
					audio.PlayOneShot(yellowSound, 100);
				}
				
				else if(newScore == 2)
				{
					renderer.material.SetTexture("_MainTex",targetRed);
					audio.PlayOneShot(redSound, 100);
				}
				
				else if(newScore == 1)
				{
					renderer.material.SetTexture("_MainTex",targetBlue);
					audio.PlayOneShot(blueSound, 100);
				}
		
				else if(newScore == 0)
				{		
				}
				
				audio.PlayOneShot(goalSound , 100);
				
				// Freezes the target after the hit. TargetReset does not restart it.
				changePos = false;
			}
			
			else if(currentBoard == "ARCADE" || currentBoard == "WALL KICK")
			{											
				// Later tests override earlier ones. On a goal 10 wide and 5 high, |x| > 4 with y
				// > 3.5 gives 3. |x| > 4 with y > 2, or |x| > 3 with y > 3.5, gives 2. |x| > 4
				// with y > 0.5, or |x| > 2 with y > 3.5, gives 1. Anything else gives 0.
				if (Mathf.Abs(posx) > (((kaleScale.x/20)*8)) & (posy > (kaleScale.y/10) * 1))	
					newScore = 1;	
				
				if (Mathf.Abs(posx) > (((kaleScale.x/20)*4)) & (posy > (kaleScale.y/10) * 7))	
					newScore = 1;	
					
				if (Mathf.Abs(posx) > (((kaleScale.x/20)*8)) & (posy > (kaleScale.y/10) * 4))	
					newScore = 2;						
				
				if (Mathf.Abs(posx) > (((kaleScale.x/20)*6)) & (posy > (kaleScale.y/10) * 7))	
					newScore = 2;
				
				if (Mathf.Abs(posx) > (((kaleScale.x/20)*8)) & (posy > (kaleScale.y/10) * 7))	
					newScore = 3;
				
				starNo = 1;			
				 
				audio.PlayOneShot(goalSound , 100);
			}
			
			mainScript.GetComponent<MainScript>().ShootEnd(newScore, starNo);
		}
	}
	#endregion
	#region Private methods	
	Vector2 targetPoint(){
		Vector2 point;							
		// Since width/oran equals the height, both axes scale by goal height: konum (0.2, 0.5) on
		// a goal 5 high gives (1, 2.5).
		point.x = konum.x * (kaleScale.x/oran);			
		point.y = konum.y * kaleScale.y;
		return point;
	}
	#endregion
}
