/*
 * Plays one-shot effects requested through static flags. Any script raises a flag, and Update
 * plays the matching clip at the main camera's position and clears it. Each frame it also applies
 * the Volumen and Mute preferences to the music source. While muted, raised flags are neither
 * played nor cleared, so those effects wait until sound is turned back on.
 */
using UnityEngine;

public class SoundMusic : MonoBehaviour {
	
	public static bool boolsoundbanana, boolsoundfall, boolsoundriver, boolsoundpoint, boolsoundenemy, boolsoundbrokencell, boolsoundpasslevel, boolsoundtrigger;
	public AudioSource Music;
	private bool OnnOff;
	public AudioClip FXbanana, FXfall, FXriver, FXpoint, FXenemy, FXbrokencell, FXPassLevel, FXTrigger;
	/// <summary>
	/// The flags are static and keep their values across scene loads; clearing them here stops a
	/// request from a previous scene playing in the new one.
	/// </summary>
	void Awake(){
		
		boolsoundbanana = false;
		boolsoundfall = false;
		boolsoundriver = false;
		boolsoundpoint = false;
		boolsoundenemy = false;
		boolsoundbrokencell = false;
		boolsoundpasslevel = false;
		boolsoundtrigger = false;
		
	}
	
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		Music.volume = PlayerPrefs.GetFloat ("Volumen"); 
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			Music.mute = true;
			OnnOff = false;
		} else {
			Music.mute = false;
			OnnOff = true;		
		}
		
		if (OnnOff) {
			
			if (boolsoundbanana) {
				AudioSource.PlayClipAtPoint (FXbanana, Camera.main.transform.position);
				boolsoundbanana = false;
			}
			if (boolsoundbrokencell) {
				AudioSource.PlayClipAtPoint (FXbrokencell, Camera.main.transform.position);
				boolsoundbrokencell = false;
			}
			if (boolsoundenemy) {
				AudioSource.PlayClipAtPoint (FXenemy, Camera.main.transform.position);	
				boolsoundenemy = false;
			}
			if (boolsoundfall) {
				AudioSource.PlayClipAtPoint (FXfall, Camera.main.transform.position);
				boolsoundfall = false;
			}
			if (boolsoundpoint) {
				AudioSource.PlayClipAtPoint (FXpoint, Camera.main.transform.position);
				boolsoundpoint = false;
			}
			if (boolsoundriver) {
				AudioSource.PlayClipAtPoint (FXriver, Camera.main.transform.position);
				boolsoundriver = false;
			}
			if (boolsoundpasslevel) {
				AudioSource.PlayClipAtPoint (FXPassLevel, Camera.main.transform.position);
				boolsoundpasslevel = false;
			}
			if (boolsoundtrigger) {
				AudioSource.PlayClipAtPoint (FXTrigger, Camera.main.transform.position);
				boolsoundtrigger = false;
			}
		}
		
		
		
	}
}
