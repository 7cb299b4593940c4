/*
 * On click, starts play through the GameManager object's StartPlaying.
 */
using UnityEngine;

public class StartBtn : MonoBehaviour {

    void OnMouseDown()
    {
        GameObject.Find("GameManager").GetComponent<GameManager>().StartPlaying();
    }
}
