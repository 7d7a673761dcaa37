/*
 * Turns a two-finger twist into the static Left or Right flags. Once the fingers are spread wider
 * than rotGestureWidth, the starting vector is kept. A later turn beyond rotAngleMinimum then sets
 * Left when the cross product's z is positive and Right when it is negative.
 */
using UnityEngine;

public class RotateClockwise : MonoBehaviour {

	
	public bool rotating;
	private Vector2 startVector;
    public float rotGestureWidth;
	public float rotAngleMinimum;
	private float timetonexttouch = 0.1f;
	public static bool Right, Left;
	
	void Start () {
		
	}
	
	void Update () {
	
		if (Input.touchCount == 2) {			
			// While two fingers touch, MobileInputs.timecount is kept 0.1 s ahead of the current
			// real time.
			MobileInputs.timecount = Time.realtimeSinceStartup + timetonexttouch;
			if (!rotating) {
				startVector = Input.GetTouch (1).position - Input.GetTouch (0).position;
				rotating = startVector.sqrMagnitude > rotGestureWidth * rotGestureWidth;
			
			} else { 
				Vector2 vector = Input.GetTouch (1).position - Input.GetTouch (0).position;
				float angle = Vector2.Angle (startVector, vector);
				Vector3 cross = Vector3.Cross(startVector,vector);
				if (angle > rotAngleMinimum) {
					if (cross.z > 0) {
						Left = true;
					} else if (cross.z < 0) {
						Right = true;
					}
				}
			}
			
		}else {
			// The flags stay set until the touch count is no longer two.
			rotating = false;
			Right = false;
			Left = false;
		}

	}
}
