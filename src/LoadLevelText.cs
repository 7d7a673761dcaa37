using UnityEngine;
using UnityEngine.UI;


public class LoadLevelText : MonoBehaviour {

	public static bool loadlevel;
	public Image Hands;
	float TimeCounter;
	Text LoadText;

	void Awake () {

		// Static, so it is cleared on load to keep a new scene from opening on "LOADING".
		loadlevel = false;
		LoadText = GetComponent<Text>();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(loadlevel){

			// Hands is hidden only in the scene named "Tutorial".
			if(Application.loadedLevelName == "Tutorial"){
				
				Hands.gameObject.SetActive(false);

			}

			LoadText.text =  "LOADING";
		}
	}

}
