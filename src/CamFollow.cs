/*
 * Eases the camera toward the ball while following is on and restores a start pose when following
 * is switched off. Start must run before FollowBall(false) so that the saved target position
 * exists.
 */
using UnityEngine;
using Holoville.HOTween;

public class CamFollow : MonoBehaviour {

	public Transform ball;
	public Transform target;
	public Transform start;
	
	private bool follow;
	private Vector3 targetPos;
	
	void Start (){		
		targetPos = target.position;
	}
		
	public void FollowBall (bool state)
	{
		follow = state;
		
		if(!follow)
		{
			target.position = targetPos;
			transform.position = start.position;
			transform.LookAt(target);		
		}
	}
	
	void FixedUpdate(){		
		if(follow)
		{			
			Vector3 posVector =  transform.position;		
			// The camera closes only 0.3*deltaTime of the gap each step, so it trails the look-at
			// target, which closes at 1.5*deltaTime. The y value also rises by 0.04 every step.
			posVector = Vector3.Lerp(posVector, ball.position, Time.deltaTime * .3f);		
			posVector.y += 0.04f;		
			transform.position = posVector;
			
			target.position = Vector3.Lerp(target.position, ball.position, Time.deltaTime * 1.5f);
			transform.LookAt(target);
		}
	}
}
