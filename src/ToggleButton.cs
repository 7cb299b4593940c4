/*
 * Makes sibling buttons act as a radio group: a click whitens every active Button under the
 * parent, then paints this one PressedCol.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour
{

    public Color PressedCol;

    public void OnClick()
    {
        DeselectAll();
        changeBtnColor(GetComponent<Button>(), PressedCol);
    }

    public void DeselectAll()
    {
        var items = gameObject.transform.parent.GetComponentsInChildren<Button>();
        foreach (var item in items)
        {
            changeBtnColor(item, Color.white);
        }
    }

    void changeBtnColor(Button btn, Color col)
    {
        var colors = btn.colors;
        // All four states get one colour, so hovering or pressing doesn't change the look.
        colors.disabledColor = colors.pressedColor = colors.highlightedColor = colors.normalColor = col;
        btn.colors = colors;
    }
}
