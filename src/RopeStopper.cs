/*
 * When the last rope segment leaves this trigger, hinges that segment to End's rigidbody and
 * destroys the temporary collider.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RopeStopper : MonoBehaviour {
    public GameObject LastRopeBit;
    public GameObject End;
    public GameObject TempCol;
    void OnTriggerExit2D(Collider2D collision){
        if (collision.gameObject == LastRopeBit)
        {
            HingeJoint2D hinge = LastRopeBit.AddComponent<HingeJoint2D>();
            hinge.connectedBody = End.GetComponent<Rigidbody2D>();
            Destroy(TempCol);
        }
    }
}
