/*
 * Shows "LEVEL " plus the scene index less two, so scene 3 reads LEVEL 1. It destroys itself after
 * 9 real-time seconds if CameraLevelON is 1, and after 2 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelLabel : MonoBehaviour {

	public int TimeShowingLabel;
	float TimeCounter;
	Text LevelText;

	void Awake () {

		if(PlayerPrefs.GetInt("CameraLevelON") == 1){

			TimeShowingLabel = 9;
			
		}else{
			
			TimeShowingLabel = 2;
		}

		LevelText = GetComponent<Text>();

	}

	// Use this for initialization
	void Start () {
	
		TimeCounter = Time.realtimeSinceStartup + TimeShowingLabel;
		LevelText.text = "LEVEL " + (Application.loadedLevel-2).ToString();
	}

	
	// Update is called once per frame
	void Update () {
	
		if(Time.realtimeSinceStartup > TimeCounter)
		Destroy(gameObject);

	}
}
