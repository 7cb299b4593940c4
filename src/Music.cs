/*
 * Keeps the first instance alive across scenes; later copies see the static flag and destroy
 * themselves.
 */
using UnityEngine;

public class Music : MonoBehaviour {

	private static bool isAlreadyInScene = false;

	void Start()
	{
		Debug.Log("is in scene = "+isAlreadyInScene);

		if (!isAlreadyInScene) {
			isAlreadyInScene = true;
			DontDestroyOnLoad(gameObject);
		} 
		else {
			Destroy(gameObject);
		}
		    
	}
}
