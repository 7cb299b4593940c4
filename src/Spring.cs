/*
 * While enabled, any collision pushes the other body along the spring's up direction with a
 * SpringForce impulse and plays the bounce animation and sound.
 */
using UnityEngine;

public class Spring : MonoBehaviour {

    public float SpringForce;

    void Awake(){

    }

    void Start () {
		
	}

    void OnCollisionEnter2D(Collision2D col)
    {
        if(enabled){
            col.gameObject.GetComponent<Rigidbody2D>().AddForce(transform.up*SpringForce, ForceMode2D.Impulse);
            GetComponent<Animator>().Play("Spring");
            GetComponent<AudioSource>().Play();   
        }

	}


}
