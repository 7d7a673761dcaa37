using UnityEngine;

public class RiverCorner : MonoBehaviour {
	
	/// <summary>
	/// Offset from the corner to the next river target. For example, FlowX 1 and FlowZ 0 sends the
	/// player one unit along +x.
	/// </summary>
	public float FlowX, FlowZ; 
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
