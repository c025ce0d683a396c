using UnityEngine;

public class saniyeScript : MonoBehaviour {
	
	public GameObject mainScript;
	
	// True once the ball has passed through the pickup in this shot; its three seconds are then on the clock.
	public bool hit;
	
	void OnTriggerEnter(Collider other){
		hit = true;
		mainScript.GetComponent<MainScript>().addTime(3);
	}
	
	public void Sifirla(){
		hit = false;
	}
	
	public void Baslat(){
		hit = false;
		animation.Play();
	}
}
