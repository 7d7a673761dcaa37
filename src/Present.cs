using UnityEngine;

public class Present : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Destroy takes effect at the end of the frame. Untagging first stops a second "Pickup" match
	/// from counting the present twice.
	/// </summary>
	public void  PickMeUp(){
		KillEverySon(this.transform);
		
		renderer.enabled=false;
		this.tag = "Untagged";
		ScoreScript.ContDreams=ScoreScript.ContDreams+1;
		Destroy(this.gameObject);
		
	}
	
	/// <summary>
	/// Destroys every descendant, depth first.
	/// </summary>
	private void KillEverySon(Transform t){
		foreach (Transform child in t) {
			Destroy(child.gameObject);
			KillEverySon(child);
		}
		
	}
}
