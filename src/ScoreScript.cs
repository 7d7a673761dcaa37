using UnityEngine;
using UnityEngine.UI;

public class ScoreScript : MonoBehaviour {
	
	public Text presentslabel;
	public static int ContDreams;
	
	
	// Use this for initialization
	void Awake () {
		// Static counts survive scene loads, so each level starts from zero here.
		ContDreams = 0;	
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Shows collected over required, e.g. "2/5".
		presentslabel.text = ContDreams + "/" + LevelVariables.score.ToString();
	}
}
