using UnityEngine;

public class PhysicFix : MonoBehaviour {
	
	public bool status;
	// Degrees the mesh turns for each unit of flight, for a ball 0.11 in radius.
	public float donus = 520f;
	
	private float aci;
	
	void FixedUpdate(){
		// The body cannot turn, so while status is on the child mesh "ball" rolls with the flight.
		if(status)
		{
			aci += rigidbody.velocity.magnitude * Time.deltaTime * donus;
			transform.Find("ball").localEulerAngles = new Vector3(aci, 0, 0);
		}
		
		else
			aci = 0;
	}
}
