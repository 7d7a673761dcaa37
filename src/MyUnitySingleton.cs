/*
 * Keeps one object across scene loads: the first Awake claims the static slot, and any later copy
 * destroys its GameObject.
 */
using UnityEngine;

public class MyUnitySingleton : MonoBehaviour
{
	private static MyUnitySingleton instance = null;
	public static MyUnitySingleton Instance { get { return instance; } }
	
	void Awake() {
		// if another instance already exists
		if (instance != null && instance!=this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
