using UnityEngine;

public class CameraLevelChange : MonoBehaviour {

	public Camera MainCamera;

	// Use this for initialization
	
	void Awake () {

	}
	
	// Use this for initialization
	void Start () {
	
	
		// The flag is cleared once read, so the level camera shows only on the first load after it
		// was set to 1.
		if(PlayerPrefs.GetInt("CameraLevelON") == 1){
			
			MainCamera.gameObject.SetActive(false);
			gameObject.SetActive(true);
			PlayerPrefs.SetInt("CameraLevelON",0);
			
			
		}else{
			
			MainCamera.gameObject.SetActive(true);
			gameObject.SetActive(false);
			
		}
	
	}


	// Update is called once per frame
	void Update () {

	
	}

	void ChangeCamera(){

		MainCamera.gameObject.SetActive(true);
		gameObject.SetActive(false);
		Destroy(gameObject);
	}


}
