using UnityEngine;

public class InitializeCameraLvel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Makes the next CameraLevelChange open with its level camera instead of the main one.
		PlayerPrefs.SetInt("CameraLevelON",1);


	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
