/*
 * Handles the end screen: Escape or ReStart returns to the Menu scene, Exit quits, and Twitit
 * opens a prefilled tweet that contains gameurl.
 */
using UnityEngine;

public class UIManager_End : MonoBehaviour {

		private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
		private const string TWEET_LANGUAGE = "en";
		private string message = string.Empty;

		public string gameurl = "https://play.google.com/store/apps/details?id=com.BelvaRen.PMP";

		// Use this for initialization
		void Start () {
		
		}
	
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("Menu");
		}
	}

	public void Exit()
	{
		Application.Quit();
	}
	
	public void ReStart()
	{
		Application.LoadLevel("Menu");
	}

	public void Twitit()
	{
		message = "I've just passed Monster Puzzle Lite, I bet you can not beat this, Try it for FREE! " + gameurl;
		ShareToTwitter(message);
	}

	private void ShareToTwitter(string textToDisplay)
	{
		// Both values are URL-escaped so that spaces and the link inside the message survive as
		// the text and lang query parameters.
		Application.OpenURL(TWITTER_ADDRESS +
		                    "?text=" + WWW.EscapeURL(textToDisplay) + "&lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
	}

}
