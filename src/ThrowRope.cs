/*
 * The first click throws the rope with an impulse along its right direction. The component then
 * disables itself, and the enabled check ignores later clicks.
 */
using UnityEngine;

public class ThrowRope : MonoBehaviour {

    public Rigidbody2D Rope;
    public float Speed;

    void OnMouseDown(){
        if(enabled){
            Rope.AddForce((Rope.transform.right*Speed), ForceMode2D.Impulse);
        }
        enabled=false;
    }

	// Update is called once per frame
	void Update () {
		
	}
    }
