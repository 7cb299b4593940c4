using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    public int StarsCollected;

    public void CollectStar(){
        StarsCollected++;
    }

    //Ends build mode: clicks stop placing objects and the level's bodies start moving.
    public void StartPlaying(){
        var buildingManager = FindObjectOfType<BuildingManager>();
        if(buildingManager != null){
            buildingManager.enabled = false;
        }
        foreach(var body in FindObjectsOfType<Rigidbody2D>()){
            body.simulated = true;
        }
    }

    public void Restart(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
