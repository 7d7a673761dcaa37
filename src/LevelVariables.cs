using UnityEngine;

public class LevelVariables : MonoBehaviour {

	public static int LevelActual;
	public static int levelheight;
	public static bool changeLevel;
	public static int score;
	public int InitialScore;

	// Use this for initialization
	void Awake () {

		// Statics outlive scene loads, so each load resets them here; levelheight is the gap
		// between stacked levels.
		LevelActual = 0;

		levelheight = 15;

		changeLevel = false;

		score = InitialScore;

	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
