/*
 * Once TurnCell is called, spins the object about its z axis at DegreesPerSecond until
 * rotationDegreesAmount is reached, then resets the counter. With 45 and 180, one turn takes four
 * seconds.
 */
using UnityEngine;

public class TurnCellScript : MonoBehaviour
{ 	
	private float totalRotation; 
	
	public float DegreesPerSecond = 45;
	public float rotationDegreesAmount = 180;
	private bool rotate = false;
	

	// Use this for initialization
	void Start ()
	{ 
		
	}
	 
	// Update is called once per frame
	void Update ()
	{
		if (Mathf.Abs (totalRotation) < Mathf.Abs (rotationDegreesAmount) && rotate) {
			float currentAngle = transform.rotation.eulerAngles.z; 
			transform.rotation = Quaternion.AngleAxis(currentAngle + Time.deltaTime * DegreesPerSecond, Vector3.forward);

			totalRotation += Time.deltaTime * DegreesPerSecond; 
			
		}
		else {
			totalRotation = 0;
			rotate = false;
		}
		
	}

	public void TurnCell(){

		rotate = true;
	}
	
}
