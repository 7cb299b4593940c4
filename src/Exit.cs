using UnityEngine;

public class Exit : MonoBehaviour {

    public bool ExitReached;

    void OnTriggerEnter2D(Collider2D col){
        if(col.gameObject.tag=="Player"){
            ExitReached = true;
        }
    }
}
