using UnityEngine;
using UnityEngine.UI;

public class MenuControl : MonoBehaviour {

	public Slider ControlVolumen;
	public Toggle SoundButton;

	// Use this for initialization
	void Awake () {

	}

	// Use this for initialization
	void Start () {
		
		// GetFloat gives 0 when "Volumen" was never saved, so the slider then starts at 0.
		ControlVolumen.value = PlayerPrefs.GetFloat("Volumen");
		
			}
	
	// Update is called once per frame
	void Update () {
	
		// The toggle is re-read from prefs every frame, while Mute writes it back.
		if(PlayerPrefs.GetInt("Mute")==1){
		
			SoundButton.isOn = true;
		
		}else{
		
			SoundButton.isOn = false;
		}
	}

	public void Mute(){

	
		if(SoundButton.isOn == true){

			PlayerPrefs.SetInt("Mute",1);
		}else{

			PlayerPrefs.SetInt("Mute",0);
		}
	
	}

	public void Volume(){

		PlayerPrefs.SetFloat("Volumen",ControlVolumen.value);

	}

}
