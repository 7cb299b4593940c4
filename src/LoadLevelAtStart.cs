/*
 * On start, downloads the community level whose index is saved in prefs, using the name list
 * LevelSaver stored. LoadNext advances the index. It then reloads this scene, or returns to
 * CommunityLevels at the list's end.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelAtStart : MonoBehaviour {

    public LevelSelector LvlSelector;

    void Start()
    {
        var saver = GameObject.FindObjectOfType<LevelSaver>();
        saver.Download(ZPlayerPrefs.GetString("LevelsNames").Split('\n')[ZPlayerPrefs.GetInt("CurrentCommunityLevelIndex")]);
    }

    public void LoadNext(){
        ZPlayerPrefs.SetInt("CurrentCommunityLevelIndex",ZPlayerPrefs.GetInt("CurrentCommunityLevelIndex")+1);

        // If the saved text ends in a newline, Split leaves an empty last entry; three names then
        // give Length 4, so index 3 counts as the end.
        if(ZPlayerPrefs.GetString("LevelsNames").Split('\n').Length-1 == ZPlayerPrefs.GetInt("CurrentCommunityLevelIndex")){
            LvlSelector.Select("CommunityLevels");
        }else{
            LvlSelector.Select(SceneManager.GetActiveScene().name);
        }
    }
}
