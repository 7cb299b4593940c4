using UnityEngine;
using UnityEngine.UI;

public class GraphicToggle : MonoBehaviour {
    public Sprite[] Sprites = new Sprite[2];
    bool toggled;

    public void changeSprite()
    {
        toggled = !toggled;
        GetComponent<Image>().sprite = Sprites[toggled ? 1 : 0];
    }
}
