/*
 * Turns a cell into debris when the player walks off it: remains spawn at the same pose and take
 * this cell's colours, a shared break-sound flag is set, and the cell destroys itself.
 */
using UnityEngine;

public class BreakCell : MonoBehaviour {

	public GameObject remains;
	GameObject clone;
	GameObject childColor;
	GameObject childBase;

	// Use this for initialization
	void Start () {
	
		childColor = transform.FindChild ("Color").gameObject;
		childBase =	transform.FindChild ("Blanco").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerExit(Collider other)

	{
		if(other.gameObject.tag == "Player"){

			clone = Instantiate(remains, transform.position,transform.rotation) as GameObject;
			ColorPaint(clone.transform);
			SoundMusic.boolsoundbrokencell = true;
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Recurses through every descendant, giving parts named Color the cached Color child's colour
	/// and giving parts named Blanco the cached Blanco child's colour and texture.
	/// </summary>
	void ColorPaint(Transform t)
	{
		foreach(Transform child in t)
		{		
			if(child.name =="Color")
			{		
				child.renderer.material.color = childColor.renderer.material.color;
			}

			if(child.name =="Blanco")
			{				
				child.renderer.material.color = childBase.renderer.material.color;
				child.renderer.material.mainTexture = childBase.renderer.material.mainTexture;
				
			}
		
			ColorPaint(child);
		}
		
	}

}
