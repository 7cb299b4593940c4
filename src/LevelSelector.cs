using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelector : MonoBehaviour {

    public void Select(string sceneName){
        SceneManager.LoadScene(sceneName);
    }
}
