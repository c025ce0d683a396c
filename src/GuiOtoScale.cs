/*
 * Scales the object once for the screen aspect. Vertical mode multiplies y by width over height,
 * otherwise x is divided by it; at 16:9 that factor is about 1.78.
 */
using UnityEngine;

public class GuiOtoScale : MonoBehaviour {
	
	public bool verticalScale = true;
	
	void Start (){
		if(verticalScale)
		{
			float screenRatio = (float)Screen.width / Screen.height;			
			transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * screenRatio, transform.localScale.z);
		}
		
		else
		{
			float screenRatio = (float)Screen.width / Screen.height;			
			transform.localScale = new Vector3(transform.localScale.x / screenRatio, transform.localScale.y, transform.localScale.z);
		}
	}	
}
