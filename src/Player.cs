/*
 * Restarts the level whenever the player leaves the camera's play area, unless an Exit exists and
 * has been reached.
 */
using UnityEngine;

public class Player : MonoBehaviour {

    CameraMovementArea playArea;

    void Start(){
        playArea = Camera.main.GetComponent<CameraMovementArea>();
    }

    void LateUpdate(){
        // points holds min x, max x, min y and max y; any clamping means the player is outside.
        var clampedPos = new Vector3(Mathf.Clamp(transform.position.x,playArea.points[0],playArea.points[1]),Mathf.Clamp(transform.position.y,playArea.points[2],playArea.points[3]),transform.position.z);

        if(transform.position!=clampedPos){
            var ex = GameObject.FindObjectOfType<Exit>();
            if(ex==null || !ex.ExitReached){
                GameObject.FindObjectOfType<GameManager>().Restart();
            }
        }
    }

   
}
