/*
 * Counts down from the number first shown in its Text while keepcounting is set, displaying the
 * truncated value; for example, 59.7 shows as 59.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerUpdate : MonoBehaviour
{
	
	private float counter;
	private Text text;
	public static bool keepcounting;
    
	void Start()
	{
		keepcounting = false;
		text = GetComponent<Text>();
		counter = float.Parse(text.text);
	}
    
	void Update()
	{
		if (keepcounting)
			text.text = ((int)(counter -= Time.deltaTime)).ToString();
  
	}
}
