/*
 * Drives the main menu by setting bool parameters on Animators assigned in the Inspector and by
 * loading scenes. Each Open method hides the start and resume buttons and shows one dialog, and
 * its Close counterpart (No for the new-game dialog) reverses those same flags.
 */
using UnityEngine;

public class UIManagerScript : MonoBehaviour {
	public Animator startButton;
	public Animator ResumeButton;
	public Animator dialog;
	public Animator contentPanel;
	public Animator gearImage;
	public Animator dialog_credits;
	public Animator dialog_newgame;

	// Use this for initialization
	void Start () {
	
	}
	
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	public void Yes () {
		Application.LoadLevel ("Tutorial");
		// Level 2 is stored for ResumeGame, which reads it back as a scene build index.
		PlayerPrefs.SetInt ("CurrentLevel", 2);
	}

	public void ResumeGame(){
		// GetInt returns 0 if the key was never set, so resuming before any new game loads build
		// index 0.
		Application.LoadLevel(PlayerPrefs.GetInt ("CurrentLevel"));
	}
	
	public void OpenSettings()
	{
		startButton.SetBool("isHiddenStart", true);
		ResumeButton.SetBool("isHiddenResume", true);
		dialog.SetBool("ishiddendlgsettings", false);
	}
	
	public void CloseSettings()
	{
		startButton.SetBool("isHiddenStart", false);
		ResumeButton.SetBool("isHiddenResume", false);
		dialog.SetBool("ishiddendlgsettings", true);
	}

	public void ToggleMenu()
	{
		bool isHidden = contentPanel.GetBool("ishiddenslidingmenu");
		// The gear flag follows the new state: if the menu was hidden, it is shown and rotategear
		// becomes false.
		contentPanel.SetBool("ishiddenslidingmenu", !(isHidden));
		gearImage.SetBool("rotategear", !(isHidden));
	}

	public void OpenCredits()
	{
		startButton.SetBool("isHiddenStart", true);
		ResumeButton.SetBool("isHiddenResume", true);
		dialog_credits.SetBool("ishiddendlgcredtis", false);
	}
	
	public void CloseCredits()
	{
		startButton.SetBool("isHiddenStart", false);
		ResumeButton.SetBool("isHiddenResume", false);
		dialog_credits.SetBool("ishiddendlgcredtis", true);
	}

	public void NewGame()
	{
		startButton.SetBool("isHiddenStart", true);
		ResumeButton.SetBool("isHiddenResume", true);
		dialog_newgame.SetBool("ishiddendlgnewgame", false);
	}

	public void No()
	{
		startButton.SetBool("isHiddenStart", false);
		ResumeButton.SetBool("isHiddenResume", false);
		dialog_newgame.SetBool("ishiddendlgnewgame", true);
	}


}
