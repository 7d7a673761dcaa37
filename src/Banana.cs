using UnityEngine;

public class Banana : MonoBehaviour {

	Animator anim;

	// Use this for initialization
	void Start () {

		anim = GetComponent<Animator> ();

	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Sets "Chof" true only while a Player-tagged collider is inside this trigger, and false again
	/// on exit.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{

		if(other.gameObject.tag == "Player"){

			anim.SetBool("Chof",true);
		}
		
		
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag=="Player"){
			
			anim.SetBool("Chof",false);
		}
	}
}
