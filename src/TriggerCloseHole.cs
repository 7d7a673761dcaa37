/*
 * When the player enters, calls CloseCell on every HoleCell and plays the push animation. The
 * trigger sound plays only on the first entry, because leaving clears BoolPlaySoundTrigger.
 */
using UnityEngine;

public class TriggerCloseHole : MonoBehaviour
{
	
	public GameObject[] HoleCell;
	private Animator anim;
	private bool BoolPlaySoundTrigger;
	
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
		BoolPlaySoundTrigger = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	// TriggerHoleManager
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			
			for (int i=0; i < HoleCell.Length; i++)
			{
				// Every entry in HoleCell must carry a HoleCell component.
				HoleCell[i].GetComponent<HoleCell> ().CloseCell ();
			}
			
			anim.SetBool ("Push", true);
			if (BoolPlaySoundTrigger)
			{
				SoundMusic.boolsoundtrigger = true;
			}
			
		}
	}
	// stoping animation
	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			anim.SetBool ("Push", false);
			BoolPlaySoundTrigger = false;
		}
	}
}
