/*
 * Makes a clicked inventory button pick LinkedObj as the BuildingManager's selected object and
 * tints only that button.
 */
using UnityEngine;

public class SelectObjBtn : MonoBehaviour {
    public GameObject LinkedObj;
    BuildingManager buildingManager;
	// Use this for initialization
	void Start () 
    {
        buildingManager = GameObject.Find("BuildingManager").GetComponent<BuildingManager>();
	}

    public Color Clicked = new Color(113 / 255f, 119 / 255f, 1f, 1f);
    void OnMouseDown()
    {
        buildingManager.SelectedObject = LinkedObj;
        var objects = GameObject.FindGameObjectsWithTag("InventoryItem");
        // All tagged items are whitened before this one is tinted, so the tint survives if this
        // button also carries the tag.
        foreach (var item in objects)
        {
            item.GetComponent<SpriteRenderer>().color = Color.white;
        }
        GetComponent<SpriteRenderer>().color = Clicked;
        Debug.Log("Selected object = " + LinkedObj.name);
    }
}
