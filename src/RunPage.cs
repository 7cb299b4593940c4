/*
 * Exposes Application.OpenURL as an instance method that takes the address.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunPage : MonoBehaviour {

	public void OpenURL(string URL){
        Application.OpenURL(URL);
    }

}
