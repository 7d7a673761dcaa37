/*
 * Drives a player that steps between grid tiles. Update turns keyboard or MobileInputs presses
 * into a target offset from the current tile, picked by CameraMove.CameraDirection; MoveTo then
 * slides the transform there and Lookat eases its yaw. Trigger callbacks set the state MoveTo
 * reads: the current tile, the grounded flag, the target, and a speed mode in interaction that
 * lets rivers, bananas and the exit carry the player on without input. Leaving a tile starts a
 * timetofall grace period, after which Fall hands the body to gravity unless another tile was
 * entered first. Reaching the exit when ScoreScript.ContDreams equals LevelVariables.score starts
 * NextLevel, which waits three real seconds and then loads another scene.
 */
using System.Collections;
using UnityEngine;


public class PlayerControl : MonoBehaviour
{
	/// <summary>
	/// Gate for starting a new step. It is cleared when a step starts, by Fall and by NextLevel,
	/// and set again only by MoveTo once the player arrives while grounded.
	/// </summary>
	public bool canpresskey;	
	public float walkspeed, turnspeed;
	/// <summary>
	/// Cleared by OnTriggerExit on leaving a walkable tile and set on entering any tile, enemy or
	/// exit. MoveTo will not re-enable input while it is false.
	/// </summary>
	private bool grounded = true;
	/// <summary>
	/// movedirection is the world position MoveTo steers toward. currentpositioncell is the
	/// position of the last tile entered, and steps and slides are measured from it.
	/// </summary>
	public Vector3 movedirection, currentpositioncell;
	public Camera MainCamera;  				
	private bool soundfall = true;
	/// <summary>
	/// Static copy of the player's height, refreshed in Awake and in every Update.
	/// </summary>
	public static float PosY;
	/// <summary>
	/// Static, so it keeps its value across scene loads; Awake resets it for that reason.
	/// </summary>
	public static bool EndofLevel;
	
	/// <summary>
	/// Real-time deadline after which an ungrounded player falls. It is set to the exit time plus
	/// timetofall.
	/// </summary>
	private float ExitCellTime;
	public float timetofall = 1.0f;
	public float playerheight = 1.1f;
	/// <summary>
	/// Target yaw in degrees that Lookat eases toward.
	/// </summary>
	private float degree = 180f;
	/// <summary>
	/// Distance below which MoveTo snaps onto the target and ends the step.
	/// </summary>
	public float Precission = 0.1f;
	
	/// <summary>
	/// Speed mode read by MoveTo: 0 walk, 1 banana and 2 river at triple speed, 3 river corner at
	/// double speed, 4 exit rocket at rocketspeed.
	/// </summary>
	private int interaction;
	private float rocketspeed = 3.0f;
	private Animator anim; 



	 void Awake() {
		// Set in Awake, so the starting height is available before any Start runs.
		PosY = transform.position.y ;
	
		EndofLevel = false;
	}
	// Use this for initialization
	void Start()
	{

		// With the target at the current position, MoveTo does not move the player until the first
		// key press.
		movedirection = transform.position;
		anim = GetComponent<Animator>(); 
	}
	
	// Update is called once per frame
	void Update()
	{	
		PosY = transform.position.y ;
		//SKIP LEVEL
		if (Input.GetKey(KeyCode.Q)){
			// Q runs the same coroutine as reaching the exit, skipping the level.
			StartCoroutine ("NextLevel");
		}

			//KEY MANAGER
			if (canpresskey && MainCamera.isActiveAndEnabled) {
			
				//KEYS TO TURN UP, DOWN, LEFT OR RIGHT
				if (Input.GetKeyDown(KeyCode.W) || MobileInputs.MoveUp) {
				// Clearing the mobile flag makes one tap produce one step. Setting canpresskey
				// false blocks further steps until MoveTo finishes this one.
				MobileInputs.MoveUp = false;
						canpresskey = false;
						anim.SetBool("Walking", true);
						// The offset depends on which way the camera faces. For example, with the
						// camera "South", a tile at (2, 0, 3) and playerheight 1.1, the target
						// becomes (2, 1.1, 4.05) with yaw 0.
						switch (CameraMove.CameraDirection) {
							case "South":
								movedirection = currentpositioncell + new Vector3 (0, playerheight, 1.05f);
								degree = 0f;
								break;
							case "East":
								movedirection = currentpositioncell + new Vector3 (-1.05f, playerheight, 0f);
								degree = -90f;
								break;
							case "West":
								movedirection = currentpositioncell + new Vector3 (1.05f, playerheight, 0f);
								degree = 90f;
								break;
							case "North":
								movedirection = currentpositioncell + new Vector3 (0, playerheight, -1.05f);
								degree = 180f;
								break;
							// An unrecognised direction string leaves movedirection and degree
							// unchanged.
							default:
								break;
						}
					}
					
				// S mirrors W: for each camera direction it uses the opposite offset and a yaw
				// turned by 180 degrees.
				if (Input.GetKeyDown(KeyCode.S)|| MobileInputs.MoveDown) {
				MobileInputs.MoveDown = false;
						canpresskey = false;
						anim.SetBool("Walking", true);
						switch (CameraMove.CameraDirection) {
							case "South":
								movedirection = currentpositioncell + new Vector3 (0, playerheight, -1.05f);
								degree = 180f;
								break;
							case "East":
								movedirection = currentpositioncell + new Vector3 (1.05f, playerheight, 0f);
								degree = 90f;
								break;
							case "West":
								movedirection = currentpositioncell + new Vector3 (-1.05f, playerheight, 0f);
								degree = -90f;
								break;
							case "North":
								movedirection = currentpositioncell + new Vector3 (0, playerheight, 1.05f);
								degree = 0f;
								break;
							default:
								break;
						}
					}
					
				// A and D move along the sideways axis. The four key blocks are separate ifs, so
				// if several keys arrive in one frame, the last matching block sets the final
				// target and yaw.
				if (Input.GetKeyDown(KeyCode.A)|| MobileInputs.MoveLeft) {		
				MobileInputs.MoveLeft = false;
						canpresskey = false;
						anim.SetBool("Walking", true);
						switch (CameraMove.CameraDirection) {
							case "South":
								movedirection = currentpositioncell + new Vector3 (-1.05f, playerheight, 0f);
								degree = -90f;
								break;
							case "East":
								movedirection = currentpositioncell + new Vector3 (0, playerheight, -1.05f);
								degree = 180f;
								break;
							case "West":
								movedirection = currentpositioncell + new Vector3 (0, playerheight, 1.05f);
								degree = 0f;
								break;
							case "North":
								movedirection = currentpositioncell + new Vector3 (1.05f, playerheight, 0f);
								degree = 90f;
								break;
							default:
								break;
						}

					}
					
				// D mirrors A with opposite offsets and yaws.
				if (Input.GetKeyDown(KeyCode.D)|| MobileInputs.MoveRight ) {				
				MobileInputs.MoveRight = false;
						canpresskey = false;
						anim.SetBool("Walking", true);
						switch (CameraMove.CameraDirection) {
							case "South":
								movedirection = currentpositioncell + new Vector3 (1.05f, playerheight, 0f);
								degree = 90f;
								break;
							case "East":
								movedirection = currentpositioncell + new Vector3 (0, playerheight, 1.05f);
								degree = 0f;
								break;
							case "West":
								movedirection = currentpositioncell + new Vector3 (0, playerheight, -1.05f);
								degree = 180f;
								break;
							case "North":
								movedirection = currentpositioncell + new Vector3 (-1.05f, playerheight, 0f);
								degree = -90f;
								break;
							default:
								break;
						}
						
					}
				
			
			}
		
		
		
		// IF PLAYER DON'T HOLD ON A CELL THE PLAYER STARTS TO FALL
		if (!SoundMusic.boolsoundpasslevel && !grounded && Time.realtimeSinceStartup > ExitCellTime) {
			// Fall runs only once the grace period after leaving a tile has passed with no tile
			// entered, and not while the level-complete sound flag is pending (SoundMusic clears
			// it when the clip plays). For example, leaving at t=10 with timetofall 1 starts the
			// fall at t=11.
			Fall (); 

		} else {

			//PLAY MOVEMENTS
			MoveTo (movedirection); 	
			Lookat ();
		}
		
	}

	//KEY MOVEMENTS CONTROLLER
	void MoveTo (Vector3 target)
	{
		// The direction is normalised, so the step length depends only on the speed mode and frame
		// time, not on the remaining distance.
		Vector3 direction = (target - transform.position).normalized;
		switch (interaction) {
				case 0:
						transform.position += direction * walkspeed * Time.deltaTime; 	
						break;
				case 1:
						// Banana (1) and river (2) slides move at three times walkspeed. For
						// example, walkspeed 2 at 60 fps moves 0.1 units per frame.
						transform.position += direction * walkspeed * 3 * Time.deltaTime;
						break; 
				case 2:
						transform.position += direction * walkspeed * 3 * Time.deltaTime;
						break;
				case 3:
						transform.position += direction * walkspeed * 2 * Time.deltaTime;
						break;	
				case 4:
						// The exit rocket ignores walkspeed and uses the fixed rocketspeed of 3
						// units per second.
						transform.position += direction * rocketspeed * Time.deltaTime;
						break;	
				// A mode outside 0 to 4 leaves the position unchanged.
				default:				
		
				break;						
			
		}
		//SET PLAYER RIGHT POSITION
		if (Vector3.Magnitude(target - transform.position) < Precission) {
			// Fixed-length steps would overshoot and jitter around the target, so once within
			// Precission the player is snapped onto it. Input returns only if grounded.
			if (grounded) {
				canpresskey = true;
			}
			transform.position = target;
		}
	}

	//SET PLAYER DIRECTION
	void Lookat ()
	{
		// Lerping by deltaTime * turnspeed closes that fraction of the remaining angle each frame,
		// which gives an easing turn. For example, turnspeed 10 at 60 fps covers about a sixth of
		// the gap per frame.
		transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (0, degree, 0), Time.deltaTime * turnspeed);
	}


	//WHEN PLAYER STOPS TO HOLD A CELL SOMETHING IS FALLING THE RIVER IF THERE IS NOT A CELL NEARBY
	void Fall ()
	{
		// Update calls Fall every frame while the fall condition holds, so soundfall limits the
		// fall sound request to the first call.
		if (soundfall) {
			SoundMusic.boolsoundfall = true;
		}
		anim.SetBool("Falling", true);
		canpresskey = false; 
		// Making the body non-kinematic with gravity lets physics take over. While the fall
		// condition holds, Update calls Fall instead of MoveTo, so nothing steers the player.
		rigidbody.isKinematic  = false;
		rigidbody.useGravity  = true; 
		soundfall = false;
	}
	
	
	//SCREEN TRIGGERS
	void OnTriggerEnter (Collider other)
	{
		//INTO  ANY CELL IS  GROUNDED
		if (other.gameObject.tag == "Cell") {
			// A plain tile resets the speed mode to walking and clears the movement animations,
			// ending any slide.
			currentpositioncell = other.transform.position;
			grounded = true;
			interaction = 0;
			anim.SetBool("Surfing", false);
			anim.SetBool("Walking", false);
			anim.SetBool("Deslizar", false);	
		}
				//INTO A BANANA CELL IS  SURFING
		if (other.gameObject.tag == "Banana") {
			SoundMusic.boolsoundbanana = true;
			// A banana carries the player one tile further in the same direction. Entering a
			// banana at (3,0,3) from a tile at (2,0,3) gives a target of (4,0,3). The target must
			// be computed before currentpositioncell is overwritten, because it uses the previous
			// tile.
			movedirection = other.transform.position + (other.transform.position - currentpositioncell); 
			grounded = true;
			currentpositioncell = other.transform.position;
			interaction = 1;
			anim.SetBool("Surfing", false);
			anim.SetBool("Walking", false);
			anim.SetBool("Deslizar", true);	
		}	
		
		//INTO AN ELEVATOR
		if (other.gameObject.tag == "Elevator") {
			currentpositioncell = other.transform.position;
			grounded = true;
			interaction = 0;
			// If levelfrom is below levelto, the rising animation plays. For example, levelfrom 1
			// and levelto 2 give -1.
			if (other.GetComponent<Elevator> ().levelfrom - other.GetComponent<Elevator> ().levelto < 0) {
				anim.SetBool("UpAlas", true);	
			} else {
				anim.SetBool("DownAlas", true);	
			}	
		}
				//GET ID DE STATIC PRESENTS
		if (other.gameObject.tag == "Pickup") {
			SoundMusic.boolsoundpoint = true;
			// Only a Pickup that carries Present is collected; PickMeUp raises
			// ScoreScript.ContDreams by one and destroys the object. The point sound is requested
			// either way.
			if (other.GetComponent<Present>()) {
				other.GetComponent<Present> ().PickMeUp ();
			}		
		}
		
		//INTO A RIVER CELL
		if (other.gameObject.tag == "River") {
			SoundMusic.boolsoundriver = true;
			// Uses the same continuation rule as a banana, but with speed mode 2 and the surfing
			// animation.
			movedirection = other.transform.position + (other.transform.position - currentpositioncell); 
			currentpositioncell = other.transform.position;
			grounded = true;
			interaction = 2;
			anim.SetBool("Deslizar", false);
			anim.SetBool("Surfing", true);
		}	
		
		//INTO A RIVER CORNER
		if (other.gameObject.tag == "RiverCorner") {
			SoundMusic.boolsoundriver = true;
			// A corner sends the player along its own FlowX/FlowZ offset instead of the incoming
			// direction. For example, FlowX 1.05 and FlowZ 0 aim the player 1.05 units along +x
			// from the corner.
			movedirection = other.transform.position + new Vector3 (other.GetComponent<RiverCorner> ().FlowX, 0f, other.GetComponent<RiverCorner> ().FlowZ);
			currentpositioncell = other.transform.position;
			grounded = true;
			interaction = 3;
			anim.SetBool("Deslizar", false);
			anim.SetBool("Surfing", true);
		}

		//INTO A TRIGGER MOVABLE OBSTACLE
		if (other.gameObject.tag == "Enemy") {
			StartCoroutine("DieAgainstEnemy");
			// Setting grounded keeps Fall from firing during the 1.5 seconds before
			// DieAgainstEnemy reloads the scene.
			grounded=true;
			anim.SetBool("Die", true);
			SoundMusic.boolsoundenemy=true;
		}
		
		//INTO A HOLE
		if (other.gameObject.tag == "Bottom"){
			// Touching the bottom reloads the current scene at once.
			Application.LoadLevel(Application.loadedLevel);
		}

		//INTO A ROCKET CELL
		if (other.gameObject.tag == "Exit") {
			currentpositioncell = other.transform.position;
			grounded = true;
			interaction = 4;
			anim.SetBool("Surfing", false);
			anim.SetBool("Walking", false);
			anim.SetBool("Deslizar", false);
	
			// The level completes only when the collected count equals LevelVariables.score;
			// otherwise the exit behaves as a tile. The target 20 units above the cell makes
			// MoveTo lift the player at rocketspeed while NextLevel waits.
			if (LevelVariables.score == ScoreScript.ContDreams) {
				EndofLevel=true;
				movedirection = currentpositioncell + new Vector3 (0, 20, 0);
				SoundMusic.boolsoundpasslevel = true;
				StartCoroutine ("NextLevel");
			
			}
		}
	}
	
	//SCREEN TRIGGERS
	void OnTriggerExit (Collider other) {
		if (other.gameObject.tag == "Cell") {
			// Every walkable tag starts the same grace period. Entering any tile before
			// ExitCellTime sets grounded again, so stepping between adjacent tiles does not cause
			// a fall.
			ExitCellTime = Time.realtimeSinceStartup + timetofall;
			grounded = false;
		}
		if (other.gameObject.tag == "Elevator") {
			ExitCellTime = Time.realtimeSinceStartup + timetofall;
			grounded = false;
			anim.SetBool("UpAlas", false);	
			anim.SetBool("DownAlas", false);	
			anim.SetBool("Surfing", false);
			anim.SetBool("Deslizar", false);	
		}
		if (other.gameObject.tag == "River") {
			ExitCellTime = Time.realtimeSinceStartup + timetofall;
			grounded = false;
		}
		if (other.gameObject.tag == "RiverCorner") {
			ExitCellTime = Time.realtimeSinceStartup + timetofall;
			grounded = false;
		}
		if (other.gameObject.tag == "Banana") {
			ExitCellTime = Time.realtimeSinceStartup + timetofall;
			grounded = false;
		}
	}

	//AT LEVELCOMPLETE
	IEnumerator NextLevel()
	{
		// Input is locked during the wait. Using realtimeSinceStartup keeps the three-second pause
		// independent of Time.timeScale.
		canpresskey = false;
		LoadLevelText.loadlevel = true;
		float pauseEndTime = Time.realtimeSinceStartup + 3.0f;
		while (Time.realtimeSinceStartup < pauseEndTime){
			yield return 0;
		}
		PlayerPrefs.SetInt ("CameraLevelON", 1);
		// Maps the build index to a scene. Index 52 loads "End". Any index N from 2 to 51 loads
		// "Level" plus N-1 and stores CurrentLevel as N+1; for example, index 10 loads "Level9"
		// and stores 11. Index 1 loads "Tutorial" and stores 2. Any other index only logs.
		switch(Application.loadedLevel)
			{
		case 52: Application.LoadLevel("End");
					break;			
		case 51:Application.LoadLevel("Level50");
					PlayerPrefs.SetInt("CurrentLevel", 52);
					break;
		case 50:Application.LoadLevel("Level49");
			PlayerPrefs.SetInt("CurrentLevel", 51);
			break;
		case 49:Application.LoadLevel("Level48");
			PlayerPrefs.SetInt("CurrentLevel", 50);
			break;
		case 48:Application.LoadLevel("Level47");
			PlayerPrefs.SetInt("CurrentLevel", 49);
			break;
		case 47:Application.LoadLevel("Level46");
			PlayerPrefs.SetInt("CurrentLevel", 48);
			break;
		case 46:Application.LoadLevel("Level45");
			PlayerPrefs.SetInt("CurrentLevel", 47);
			break;
		case 45:Application.LoadLevel("Level44");
			PlayerPrefs.SetInt("CurrentLevel", 46);
			break;
		case 44:Application.LoadLevel("Level43");
			PlayerPrefs.SetInt("CurrentLevel", 45);
			break;
		case 43:Application.LoadLevel("Level42");
			PlayerPrefs.SetInt("CurrentLevel", 44);
			break;
		case 42:Application.LoadLevel("Level41");
			PlayerPrefs.SetInt("CurrentLevel", 43);
			break;
		case 41:Application.LoadLevel("Level40");
			PlayerPrefs.SetInt("CurrentLevel", 42);
			break;
		case 40:Application.LoadLevel("Level39");
			PlayerPrefs.SetInt("CurrentLevel", 41);
			break;
		case 39:Application.LoadLevel("Level38");
			PlayerPrefs.SetInt("CurrentLevel", 40);
			break;
		case 38:Application.LoadLevel("Level37");
			PlayerPrefs.SetInt("CurrentLevel", 39);
			break;
		case 37:Application.LoadLevel("Level36");
			PlayerPrefs.SetInt("CurrentLevel", 38);
			break;
		case 36:Application.LoadLevel("Level35");
			PlayerPrefs.SetInt("CurrentLevel", 37);
			break;
		case 35:Application.LoadLevel("Level34");
			PlayerPrefs.SetInt("CurrentLevel", 36);
			break;
		case 34:Application.LoadLevel("Level33");
			PlayerPrefs.SetInt("CurrentLevel", 35);
			break;
		case 33:Application.LoadLevel("Level32");
			PlayerPrefs.SetInt("CurrentLevel", 34);
			break;
		case 32:Application.LoadLevel("Level31");
			PlayerPrefs.SetInt("CurrentLevel", 33);
			break;
		case 31:Application.LoadLevel("Level30");
			PlayerPrefs.SetInt("CurrentLevel", 32);
			break;
		case 30:Application.LoadLevel("Level29");
			PlayerPrefs.SetInt("CurrentLevel", 30+1);
			break;
		case 29:Application.LoadLevel("Level28");
			PlayerPrefs.SetInt("CurrentLevel", 29+1);
			break;
		case 28:Application.LoadLevel("Level27");
			PlayerPrefs.SetInt("CurrentLevel", 28+1);
			break;
		case 27:Application.LoadLevel("Level26");
			PlayerPrefs.SetInt("CurrentLevel", 27+1);
			break;
		case 26:Application.LoadLevel("Level25");
			PlayerPrefs.SetInt("CurrentLevel", 26+1);
			break;
		case 25:Application.LoadLevel("Level24");
			PlayerPrefs.SetInt("CurrentLevel", 25+1);
			break;
		case 24:Application.LoadLevel("Level23");
			PlayerPrefs.SetInt("CurrentLevel", 24+1);
			break;
		case 23:Application.LoadLevel("Level22");
			PlayerPrefs.SetInt("CurrentLevel", 23+1);
			break;
		case 22:Application.LoadLevel("Level21");
			PlayerPrefs.SetInt("CurrentLevel", 22+1);
			break;
		case 21:Application.LoadLevel("Level20");
			PlayerPrefs.SetInt("CurrentLevel", 21+1);
			break;
		case 20:Application.LoadLevel("Level19");
			PlayerPrefs.SetInt("CurrentLevel", 20+1);
			break;
		case 19:Application.LoadLevel("Level18");
			PlayerPrefs.SetInt("CurrentLevel", 19+1);
			break;
		case 18:Application.LoadLevel("Level17");
			PlayerPrefs.SetInt("CurrentLevel", 18+1);
			break;
		case 17:Application.LoadLevel("Level16");
			PlayerPrefs.SetInt("CurrentLevel", 17+1);
			break;
		case 16:Application.LoadLevel("Level15");
			PlayerPrefs.SetInt("CurrentLevel", 16+1);
			break;
		case 15:Application.LoadLevel("Level14");
			PlayerPrefs.SetInt("CurrentLevel", 15+1);
			break;
		case 14:Application.LoadLevel("Level13");
			PlayerPrefs.SetInt("CurrentLevel", 14+1);
			break;
		case 13:Application.LoadLevel("Level12");
			PlayerPrefs.SetInt("CurrentLevel", 13+1);
			break;
		case 12:Application.LoadLevel("Level11");
			PlayerPrefs.SetInt("CurrentLevel", 12+1);
			break;
		case 11:Application.LoadLevel("Level10");
			PlayerPrefs.SetInt("CurrentLevel", 11+1);
			break;
		case 10:Application.LoadLevel("Level9");
			PlayerPrefs.SetInt("CurrentLevel", 10+1);
			break;
		case 9:Application.LoadLevel("Level8");
			PlayerPrefs.SetInt("CurrentLevel", 9+1);
			break;
		case 8:Application.LoadLevel("Level7");
			PlayerPrefs.SetInt("CurrentLevel", 8+1);
			break;
		case 7:Application.LoadLevel("Level6");
			PlayerPrefs.SetInt("CurrentLevel", 7+1);
			break;
		case 6:Application.LoadLevel("Level5");
			PlayerPrefs.SetInt("CurrentLevel", 6+1);
			break;
		case 5:Application.LoadLevel("Level4");
			PlayerPrefs.SetInt("CurrentLevel", 5+1);
			break;
		case 4:Application.LoadLevel("Level3");
			PlayerPrefs.SetInt("CurrentLevel", 4+1);
			break;
		case 3:Application.LoadLevel("Level2");
			PlayerPrefs.SetInt("CurrentLevel", 3+1);
			break;
		case 2:Application.LoadLevel("Level1");
			PlayerPrefs.SetInt("CurrentLevel", 2+1);
			break;
		case 1:Application.LoadLevel("Tutorial");
			PlayerPrefs.SetInt("CurrentLevel", 1+1);
			break;
		default: Debug.Log("NO SUCH LEVEL");
			break;
				
			}
		
	}

	/// <summary>
	/// Waits 1.5 seconds of real time, unaffected by timeScale, then reloads the current scene.
	/// </summary>
	IEnumerator DieAgainstEnemy()
	{
		
		float pauseEndTime = Time.realtimeSinceStartup + 1.5f;
		while (Time.realtimeSinceStartup < pauseEndTime){
			yield return 0;
		}
		Application.LoadLevel(Application.loadedLevel);	
		
	}
	
}
