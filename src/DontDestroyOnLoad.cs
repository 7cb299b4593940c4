/*
 * Marks its GameObject to survive scene loads once Start has run.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

    public bool DisableOnStart;

	void Start () {
		DontDestroyOnLoad(gameObject);
	}
}
