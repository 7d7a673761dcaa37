/*
 * Carries the player between two levels. Entering the trigger may start a ride; Update then moves
 * the platform and a Bottom object at speed, pins the player on top, and raises
 * LevelVariables.changeLevel while moving. On arrival it snaps to the exact level height, updates
 * the current level and the player's cell data, and swaps levelfrom and levelto for the return
 * ride.
 */
using UnityEngine;

public class Elevator : MonoBehaviour {

	GameObject Player;
	GameObject bottom;
	Animator anim;
	int levelaux;
	
	public bool move;
	public int levelfrom;
	public int levelto;
	public float speed;
	public int MovesCounter;

	// Use this for initialization
	void Start () {
	
		anim = GetComponent <Animator> ();
		bottom = GameObject.Find ("Bottom");
	}
	
	// Update is called once per frame
	void Update () {
		
		UpdateMovement ();
	}

	void UpdateMovement(){

		if(move){

			// A positive difference means a ride up; otherwise it goes down, and any overshoot
			// past the target height is corrected by the snap on arrival.
			if(levelto - levelfrom > 0){
				
				if(transform.position.y < levelto * LevelVariables.levelheight){

					
					bottom.transform.position += Vector3.up * Time.deltaTime * speed;
					transform.position += Vector3.up * Time.deltaTime * speed;
					Player.transform.position = this.transform.position + new Vector3 (0,Player.GetComponent<PlayerControl>().playerheight,0);
					
					Player.GetComponent<PlayerControl>().canpresskey = false;
					LevelVariables.changeLevel = true;
					anim.SetBool("ElevatorFly",true);

				}else{

					transform.position = new Vector3(transform.position.x,levelto * LevelVariables.levelheight,transform.position.z);
					Player.transform.position = this.transform.position + new Vector3 (0,Player.GetComponent<PlayerControl>().playerheight,0);
					LevelVariables.LevelActual = levelto;
					
					Player.GetComponent<PlayerControl>().currentpositioncell = transform.position;
					Player.GetComponent<PlayerControl>().movedirection = Player.transform.position;

					// Swapping the ends makes the next ride reverse: a ride from 0 to 1 at height
					// 15 becomes a ride from 1 to 0.
					move = false;
					levelaux = levelfrom;
					levelfrom = levelto;
					levelto = levelaux;
					
					Player.GetComponent<PlayerControl>().canpresskey = true;
					LevelVariables.changeLevel = false;
					anim.SetBool("ElevatorFly",false);
				}
				
				
			}else if(transform.position.y > (levelto * LevelVariables.levelheight)){
				
				bottom.transform.position -= Vector3.up * Time.deltaTime * speed;
				transform.position -= Vector3.up * Time.deltaTime * speed;
				Player.transform.position = this.transform.position + new Vector3 (0,Player.GetComponent<PlayerControl>().playerheight,0);
				
				Player.GetComponent<PlayerControl>().canpresskey = false;
				LevelVariables.changeLevel = true;
				anim.SetBool("ElevatorFly",true);
				
			}else{
				
				transform.position = new Vector3(transform.position.x,levelto * LevelVariables.levelheight,transform.position.z);
				LevelVariables.LevelActual = levelto;
				
				Player.GetComponent<PlayerControl>().currentpositioncell = transform.position;
				Player.GetComponent<PlayerControl>().movedirection = Player.transform.position;
				
				move = false;
				levelaux = levelto;
				levelto = levelfrom;
				levelfrom = levelaux;
				
				Player.GetComponent<PlayerControl>().canpresskey = true;
				LevelVariables.changeLevel = false;
				anim.SetBool("ElevatorFly",false);
				
			}
			
		}
	}
	
	void OnTriggerEnter(Collider other){
		
		if(other.gameObject.tag=="Player"){

			Player = other.gameObject;

			// Counters above 1 allow a ride on every entry with no decrement. At 1, one ride
			// starts and the counter drops to 0; after that, entries only keep decrementing it and
			// never start a ride.
			if(MovesCounter>1){
				
				move = true;
				
			}else{
				
				if(MovesCounter==1){
					
					move = true;
				}
				MovesCounter--;
				
			}
			
			
		}
	}
}
