/*
 * Lets a cell collapse in place once the player leaves it: its own trigger turns off, the child
 * pieces drop under gravity, and a coroutine later disables the Collide child's sphere collider
 * and destroys the cell.
 */
using UnityEngine;
using System.Collections;

public class BrokenCellFalls : MonoBehaviour {

	BoxCollider Col;
	BoxCollider MyCol;
	SphereCollider BrokeCol;
	GameObject childGO;
	GameObject childBase;

	// Use this for initialization
	void Start () {

		childBase = transform.FindChild ("Blanco").gameObject;
		MyCol = GetComponent <BoxCollider> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerExit(Collider other)	
	{

		if(other.gameObject.tag == "Player"){
			
			SoundMusic.boolsoundbrokencell = true;
			MyCol.enabled = false;	
			
			// Each child except Collide must carry a Rigidbody and a BoxCollider, which are
			// switched on here so that the piece falls and collides.
			foreach(Transform child in transform)
			{
				ColorPaint(child.transform);
				if(child.name!="Collide")
				{
					child.rigidbody.useGravity = true;
					Col = child.GetComponent <BoxCollider> ();
					Col.enabled = true;
				}
				
			}
			
			
			
			StartCoroutine(RemoveAfterFall());
			
		}
	}

	void ColorPaint(Transform t)

	{
		
		foreach(Transform child in t)
		{
		
			if(child.name =="Blanco")
			{
				
				child.renderer.material = childBase.renderer.material;
				
			}
			ColorPaint(child);
		}
		
		
	}

	/// <summary>
	/// Runs for four seconds in all: the sphere collider goes off after one second, and the whole
	/// cell is destroyed three seconds after that.
	/// </summary>
	IEnumerator RemoveAfterFall() {
		
		yield return new WaitForSeconds(1);
		
		foreach(Transform child in transform)
		{
			if(child.name=="Collide")
			{
				BrokeCol = child.GetComponent <SphereCollider> ();
				BrokeCol.enabled = false;
				
			}
		}
		
		yield return new WaitForSeconds(3);
		
		Destroy(this.gameObject);
	}

}
