using UnityEngine;

public class HoleCell : MonoBehaviour {

	BoxCollider Col;
	Animator anim;

	// Use this for initialization
	void Start () {
	
		Col = GetComponent <BoxCollider>();
		anim = GetComponent <Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Enabling the collider makes the hole solid again while the fill animation plays.
	/// </summary>
	public void CloseCell()
	{
		Col.enabled = true;
		
		anim.SetBool("EmptytoFull",true);
	}
}
