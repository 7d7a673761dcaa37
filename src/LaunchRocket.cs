/*
 * Flies the object toward a point fixed 20 units above its start, at 3 units per second, but only
 * while PlayerControl.EndofLevel is true.
 */
using UnityEngine;

public class LaunchRocket : MonoBehaviour {

	Vector3 movement;
	int	rocketspeed = 3;
	Vector3 movedirection = Vector3.zero;

	// Use this for initialization
	void Start () {
	
		movedirection = transform.position + new Vector3(0,20,0);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(PlayerControl.EndofLevel)
		MoveTo (movedirection);
	}



	void MoveTo(Vector3 target){
		
		Vector3 direction = (target - transform.position).normalized;
		transform.position = transform.position + direction * rocketspeed* Time.deltaTime;
		
		
	}


}
