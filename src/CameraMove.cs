/*
 * Orbits the camera around the current level in 90-degree steps. Arrow keys or RotateClockwise
 * flags pick a new compass side and target position, the position is eased toward it each frame,
 * and the view turns toward that level's target. During a level change it instead rises with the
 * player and looks at them. A turn locks further turns until the camera enters a CameraLimit
 * trigger.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

	/// <summary>
	/// Publishes the current side as the enum's name, such as "South", refreshed every frame.
	/// </summary>
	public static string CameraDirection;
	private Direction mydirection;
	public Transform[] target;
	public Transform Player;
	public float speed;
	Vector3 movement;
	/// <summary>
	/// Cleared by each turn and set again only by OnTriggerEnter, so a second turn waits until the
	/// camera reaches a limit.
	/// </summary>
	private bool canmove=true;
	Color color;
	private float alpha = 1f;
	public float cameraInitialHeight = 10;
	public float damping = 6f;
	public bool smooth = true;
	private Transform _myTransform;
	public float minDistance = 10;
	enum Direction{

		North,
		East,
		South,
		West};

	// Use this for initialization

	void Awake () {
		
		_myTransform = transform;
		
	}

	void Start () {
	
		mydirection = Direction.South;
		// Each side sits 9 units off on x or z, at height cameraInitialHeight plus one levelheight
		// per level; with 10, level 2 and a height of 15, that gives y 40.
		movement = new Vector3(0,cameraInitialHeight + (LevelVariables.LevelActual*LevelVariables.levelheight),-9f);

	}
	
	// Update is called once per frame
	void Update () {

		CameraDirection = mydirection.ToString();
		
		if(LevelVariables.changeLevel==false){


			if(mydirection==Direction.South && canmove){
	
				if(Input.GetKeyDown (KeyCode.RightArrow) || RotateClockwise.Right ){
					
					damping = 5F;
					mydirection = Direction.East;
					movement = new Vector3(9f,cameraInitialHeight + (LevelVariables.LevelActual*LevelVariables.levelheight),0);
					canmove=false;

				}

				if(Input.GetKeyDown (KeyCode.LeftArrow) || RotateClockwise.Left){

					damping = 5F;
					mydirection = Direction.West;
					movement = new Vector3(-9f,cameraInitialHeight + (LevelVariables.LevelActual*LevelVariables.levelheight),0);
					canmove=false;
				}
			
			}

			// The later side checks see canmove already false after a turn, so one key press moves
			// the camera by just one step.
			if(mydirection==Direction.East && canmove){

				if(Input.GetKeyDown (KeyCode.RightArrow) || RotateClockwise.Right){

					damping = 5F;
					mydirection = Direction.North;
					movement = new Vector3(0,cameraInitialHeight + (LevelVariables.LevelActual*LevelVariables.levelheight),9f);
					canmove=false;
				}
				
				if(Input.GetKeyDown (KeyCode.LeftArrow) || RotateClockwise.Left){

					damping = 5F;
					mydirection = Direction.South;
					movement = new Vector3(0,cameraInitialHeight + (LevelVariables.LevelActual*LevelVariables.levelheight),-9f);
					canmove=false;
				}
				
			}
			

			if(mydirection==Direction.North && canmove){
				
				if(Input.GetKeyDown (KeyCode.RightArrow) || RotateClockwise.Right){

					damping = 5F;
					mydirection = Direction.West;
					movement = new Vector3(-9f,cameraInitialHeight + (LevelVariables.LevelActual*LevelVariables.levelheight),0);
					canmove=false;
				}
				
				if(Input.GetKeyDown (KeyCode.LeftArrow) || RotateClockwise.Left){

					damping = 5F;
					mydirection = Direction.East;
					movement = new Vector3(9f,cameraInitialHeight + (LevelVariables.LevelActual*LevelVariables.levelheight),0);
					canmove=false;
				}
				
			}

			if(mydirection==Direction.West && canmove){
				
				if(Input.GetKeyDown (KeyCode.RightArrow) || RotateClockwise.Right){

					damping = 5F;
					mydirection = Direction.South;
					movement = new Vector3(0,cameraInitialHeight + (LevelVariables.LevelActual*LevelVariables.levelheight),-9f);
					canmove=false;
				}
				
				if(Input.GetKeyDown (KeyCode.LeftArrow) || RotateClockwise.Left){

					damping = 5F;
					mydirection = Direction.North;
					movement = new Vector3(0,cameraInitialHeight + (LevelVariables.LevelActual*LevelVariables.levelheight),9f);
					canmove=false;
				}
				
			}

			if(Input.GetKeyDown (KeyCode.UpArrow)){

			}

			if(Input.GetKeyDown (KeyCode.DownArrow)){
			
			
			}

		}else{

			// Keeps x and z and tracks PlayerControl.PosY, shifted by cameraInitialHeight minus
			// the player's playerheight.
			movement = new Vector3(transform.position.x,PlayerControl.PosY + cameraInitialHeight - Player.GetComponent<PlayerControl>().playerheight,transform.position.z);


		}
		
		if(LevelVariables.changeLevel == false)
			SmoothLookAt(target[LevelVariables.LevelActual]);
		else{

			// A damping of 1 makes the turn toward the player slower than the 5 set by rotations.
			damping = 1f;
			SmoothLookAt(Player);
		}
		// Lerping by Time.deltaTime times speed each frame closes a fixed fraction of the gap, so
		// the camera slows as it nears movement.
		transform.position = Vector3.Lerp(transform.position,movement,Time.deltaTime*speed);
	}

	void SmoothLookAt(Transform Target)
	{
		if (Target) {
			
			if (smooth) {
				
				Quaternion rotation = Quaternion.LookRotation(Target.position - _myTransform.position);
				_myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, Time.deltaTime * damping);
				
			}else{
				
				// With smoothing off, the rotation snaps at once, and alpha eases toward 0 inside
				// minDistance and toward 1 outside it.
				_myTransform.rotation = Quaternion.FromToRotation(-Vector3.forward, (new Vector3(Target.position.x,Target.position.y, Target.position.z) - _myTransform.position).normalized);
				var distance = Vector3.Distance(Target.position, _myTransform.position);
				if (distance < minDistance) {
					
					alpha = Mathf.Lerp(alpha, 0, Time.deltaTime * 2);
					
				}else{
					
					alpha = Mathf.Lerp(alpha, 1, Time.deltaTime * 2);
					
				}
			}
			
		}
	}


	void OnTriggerEnter(Collider other){

		if(other.gameObject.tag == "CameraLimit"){

			canmove = true;
		}
	}
}
