using UnityEngine;

public class MobileInputs : MonoBehaviour {

	Vector2 fp;   //first finger position
	Vector2 lp;   //last finger position
	Vector2 startPos;

	public float sensitivetouch;

	public static float timecount;

	private float timetonexttouch = 0.1f;

	public static bool cantouch = true;

	public static bool MoveRight;
	public static bool MoveLeft;
	public static bool MoveUp;
	public static bool MoveDown;

	public float perspectiveZoomSpeed;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed;

	public float MaxZoomIn;
	public float MaxZoomOut;

	// Use this for initialization
	void Start () {

		MoveLeft = false;
		MoveRight = false;
		MoveDown = false;
		MoveUp = false;

	}
	
	// Update is called once per frame
	void Update () {
	
		// Flags last only one frame: true on the frame a swipe ends, false on the next.
		MoveUp = false;
		MoveLeft = false;
		MoveRight = false;
		MoveDown = false;

		
		
		
		if (Input.touchCount == 2)
		{
					
			// While two fingers are down, single touches stay ignored until 0.1 s later, so
			// lifting one finger of a pinch isn't read as a swipe.
			timecount = Time.realtimeSinceStartup + timetonexttouch;

			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			
			if (Camera.main.isOrthoGraphic)
			{
				// ... change the orthographic size based on the change in distance between the touches.
				Camera.main.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
				
				// Make sure the orthographic size never drops below zero.
				Camera.main.orthographicSize = Mathf.Max(Camera.main.orthographicSize, .1f);
			}
			else
			{
				// Otherwise change the field of view based on the change in distance between the touches.
				Camera.main.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
				
				// Clamp the field of view between the zoom limits.
				Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView,MaxZoomIn, MaxZoomOut);
			}
		}

		if (Input.touchCount == 1 && Time.realtimeSinceStartup > timecount) {

			timecount = 0;
					
				Touch touch = Input.GetTouch(0);
				
				if (touch.phase == TouchPhase.Began) {
					fp = touch.position;
					lp = touch.position;
				}
				if (touch.phase == TouchPhase.Moved) {
					lp = touch.position;
				}
				if (touch.phase == TouchPhase.Ended) {
					
					// A swipe needs more than sensitivetouch on one axis and at most
					// sensitivetouch on the other, so diagonals set nothing; e.g. with 50,
					// (300,200)→(100,220) is left.
					if ((fp.x - lp.x > sensitivetouch) && ((fp.y - lp.y) >= -sensitivetouch) && ((fp.y - lp.y) <= sensitivetouch))
					{  //If the movement was to the left)
						MoveLeft = true;
						
						
					}
					else if ((fp.x - lp.x < -sensitivetouch) && ((fp.y - lp.y) >= -sensitivetouch) && ((fp.y - lp.y) <= sensitivetouch))
					{   //Else if the movement was to the right)
						MoveRight = true;
						
					}
					
					// Screen y grows upward, so lp above fp makes fp.y - lp.y negative, which
					// reads as up.
					if ( (fp.y - lp.y < -sensitivetouch) && ((fp.x - lp.x) >= -sensitivetouch) && ((fp.x - lp.x) <= sensitivetouch))
					{ //If the movement was up
						//Up swipe
						MoveUp = true;
						
					}
					else if ((fp.y - lp.y > sensitivetouch) && ((fp.x - lp.x) >= -sensitivetouch) && ((fp.x - lp.x) <= sensitivetouch))
					{   //If the movement was down
						//Down swipe
						MoveDown = true;
						
					}
				}
				
				
				
			}
		

		// Escape returns to "Menu" from any scene that has this component.
		if(Input.GetKeyDown (KeyCode.Escape))
		Application.LoadLevel("Menu");

	}

}
