/*
 * Button handlers: reload the scene, return to the menu, advance the story and mission animators,
 * and start the mission, which shows the tutorial and starts TimerUpdate's countdown.
 */
using UnityEngine;

public class UIManagerInGame : MonoBehaviour {

	public Animator Story, Mission;
	public GameObject Tutorial;

	void Start () {
		
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Restart(){
		Application.LoadLevel(Application.loadedLevel);	}
	
	public void GobackMenu(){
		Application.LoadLevel("Menu");
	}
	
	public void Next(){
		Story.SetBool ("Next", true);		
		Mission.SetBool ("Start", true);	
		
	}
	public void StartMission(){
		Mission.SetBool ("Start", false);	
		Tutorial.SetActive(true);
		TimerUpdate.keepcounting = true;
		
	}
	
	
	
}
