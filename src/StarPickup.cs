/*
 * On player contact, reports a star to the GameManager, plays the disappear animation and sound,
 * and disables the collider so it cannot trigger again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StarPickup : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D col){
        if(col.gameObject.tag=="Player"){
            GameObject.Find("GameManager").GetComponent<GameManager>().CollectStar();
            GetComponent<Animator>().Play("Disappear");
            GetComponent<AudioSource>().Play();
            GetComponent<Collider2D>().enabled=false;
        }
	}

}
