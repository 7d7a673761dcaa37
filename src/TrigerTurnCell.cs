using UnityEngine;

public class TrigerTurnCell : MonoBehaviour
{
	
	public GameObject TurnCell;
	private Animator anim;
	
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	// Turn the cell that belongs to this Trigger
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			// Every entry of the player turns the linked cell again.
			TurnCell.GetComponent<TurnCellScript> ().TurnCell ();
			// Push stays on while the player stands on the trigger.
			anim.SetBool ("Push", true);
			SoundMusic.boolsoundtrigger = true;
		}
	}

	// stoping animation
	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			anim.SetBool ("Push", false);
		}
	}
}
