/*
 * Patrols the target waypoints in order, looping from the last back to the first, moving at
 * walkspeed and turning toward the current waypoint each frame.
 */
using UnityEngine;

public class PathFinding : MonoBehaviour {

	public float walkspeed;
	public float Precision;
	public GameObject[] target;
	public float turnspeed;
	
	Color color;
	private Transform _myTransform;
	GameObject Target;
	private int objetivo;
	
	public float damping = 6.0f;
	public bool smooth = true;
	public float minDistance = 10;
	private float alpha = 1;
	Vector3 movedirection;

	// Use this for initialization
	void Start () {
		
		objetivo = 0;
		
		_myTransform = transform;
		
	}

	// Update is called once per frame
	void Update () {
	
		movedirection = target[objetivo].transform.position;
		// MoveTo runs first, so after an arrival Lookat already turns toward the next waypoint in
		// the same frame.
		MoveTo (movedirection);
		Lookat (target[objetivo]);

	}



	void MoveTo(Vector3 positionaux){
		
		Vector3 direction = (positionaux - transform.position).normalized;
		transform.position = transform.position 
			+ direction * walkspeed * Time.deltaTime;
		
		// The check follows the step, so a waypoint counts as reached only when a step ends within
		// Precision of it. With three targets, the index goes 0, 1, 2, then back to 0.
		if(Vector3.Magnitude(positionaux - transform.position) < Precision){
			
			transform.position = positionaux;
			objetivo++;
			
			if(objetivo>=target.Length)
				objetivo = 0;
		}
		
		
	}

	void Lookat (GameObject Target) {
		
		if (Target) {
			
			if (smooth) {
				
				Quaternion rotation = Quaternion.LookRotation(Target.transform.position - _myTransform.position);
				_myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, Time.deltaTime * damping);
				
			}else{
				
				// Without smoothing, the rotation snaps to the target, and alpha eases toward 0
				// inside minDistance and toward 1 outside it.
				_myTransform.rotation = Quaternion.FromToRotation(-Vector3.forward, (new Vector3(Target.transform.position.x,Target.transform.position.y, Target.transform.position.z) - _myTransform.position).normalized);
				var distance = Vector3.Distance(Target.transform.position, _myTransform.position);
				if (distance < minDistance) {
					
					alpha = Mathf.Lerp(alpha, 0, Time.deltaTime * 2);
					
				}else{
					
					alpha = Mathf.Lerp(alpha, 1, Time.deltaTime * 2);
					
				}
			}
			
		}
	}
		
}
