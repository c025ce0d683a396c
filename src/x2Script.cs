using UnityEngine;

public class x2Script : MonoBehaviour {
	
	// True once the ball has passed through the pickup in this shot; MainScript doubles the goal's score.
	public bool hit;
	
	void OnTriggerEnter(Collider other){
		hit = true;
	}
	
	public void Sifirla(){
		hit = false;
	}
	
	public void Baslat(){
		hit = false;
		animation.Play();
	}
}
