/*
 * Applies the saved skin sprite to this renderer and the saved hat sprite to the second
 * SpriteRenderer found among this object and its children.
 */
using UnityEngine;

public class PlayerSkinChanger : MonoBehaviour {


    void Awake()
    {
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(ZPlayerPrefs.GetString("SelectedSkin"));
       Debug.Log("SKIN = "+ ZPlayerPrefs.GetString("SelectedSkin"));
        GetComponentsInChildren<SpriteRenderer>()[1].sprite = Resources.Load<Sprite>(ZPlayerPrefs.GetString("SelectedHat"));
    }
}
