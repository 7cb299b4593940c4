/*
 * Lets the player drag copies of the selected prefab into the scene with the mouse. A left-button
 * press spawns a half-transparent copy, but only where the prefab's box is clear. While the copy
 * is held, Update moves it to the cursor each frame and tints it red or white depending on
 * overlap. It also records whether the spot is free and whether the overlap is the object named
 * Cancel. On release the copy is kept and pushed onto builtObjects or destroyed, and
 * DestroyLastObj pops that list like an undo stack.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingManager : MonoBehaviour
{
    public GameObject SelectedObject;

    //The placeable prefabs; a level file's '#N' id indexes this list.
    public GameObject[] ObjectsList;

    public SpriteRenderer CancelBtn;
    public Color CancelBtnHighlight;

    /// <summary>
    /// Placed objects in placement order, so the last entry is always the newest one.
    /// </summary>
    private List<GameObject> builtObjects = new List<GameObject>();

    /// <summary>
    /// The copy being dragged; it is null whenever no drag is in progress.
    /// </summary>
    private GameObject holdedObj;
    private bool freeSpace;
    private bool cancel;

    // Update is called once per frame
    void Update()
    {
        // The button shows the cancel flag as it stood after the previous frame, because the flag
        // is only updated further down.
        if (cancel){
            CancelBtn.color = CancelBtnHighlight;
        }else{
            CancelBtn.color = Color.white;
        }
        if (holdedObj != null)
        {
            var mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var pos = new Vector2(mousePos.x, mousePos.y);
            holdedObj.transform.position =  pos;
            var col = overlap(holdedObj,pos);
            if (col){
                // Touching Cancel marks the drop as cancelled, and any overlap marks the spot as
                // taken. Cancel stays set until a frame with no overlap at all.
                if (col.gameObject.name == "Cancel"){cancel = true;}
                freeSpace = false;
                foreach(var spriteRenderer in holdedObj.GetComponentsInChildren<SpriteRenderer>()){
                    spriteRenderer.color= Color.red;
                    setAlpha(spriteRenderer.gameObject,0.5f);
                    
                }
            } else {
                // Only a fully free spot clears cancel, so dragging from Cancel onto another
                // object keeps the drop cancelled.
                freeSpace = true;
                cancel = false;
                foreach(var spriteRenderer in holdedObj.GetComponentsInChildren<SpriteRenderer>()){
                    spriteRenderer.color= Color.white;
                    setAlpha(spriteRenderer.gameObject,0.5f);
                }
            }
        }
        

        if (Input.GetMouseButtonDown(0) && SelectedObject != null)
        {
            var prefab = SelectedObject;
            var mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var pos = new Vector2(mousePos.x, mousePos.y);
            // A press spawns nothing when the prefab's box at the cursor already overlaps a
            // collider.
            if (!overlap(prefab,pos)){
                 holdedObj = Instantiate(prefab,pos,new Quaternion(0f,0f,0f,0f));
                holdedObj.name = prefab.name;
                setAlpha(holdedObj,0.5f);
            }
        }

        if(Input.GetMouseButtonUp(0)&&holdedObj!=null){

            // The result depends on the last Update frame: the copy is kept only if that frame saw
            // free space and no cancel. Otherwise it is destroyed and cancel is reset for the next
            // drag.
            if(freeSpace&&!cancel){
                setAlpha(holdedObj,1f);
                builtObjects.Add(holdedObj);
            }else{
                Debug.Log("No space/object creating cancelled!");
                cancel = false;
                Destroy(holdedObj);
            }

            // Clearing the reference ends the drag, so Update stops moving and tinting the copy.
            holdedObj = null;

            
        }

    }

    /// <summary>
    /// Destroys and forgets the most recently placed object. Does nothing when nothing has been
    /// placed.
    /// </summary>
    public void DestroyLastObj(){
        if(builtObjects.Count>0){
            Destroy(builtObjects[builtObjects.Count-1]);
            builtObjects.RemoveAt(builtObjects.Count-1);
        }
    }

    Collider2D overlap(GameObject obj,Vector2 pos){
        // OverlapBoxAll takes a full box size, so halving tests a box half as wide and high as the
        // collider. For example, a 2 by 1 collider tests a 1 by 0.5 box centred on pos.
        var size = new Vector2(obj.GetComponent<BoxCollider2D>().size.x/2,obj.GetComponent<BoxCollider2D>().size.y/2);
        // Returns the first collider not belonging to obj, so a dragged copy does not block its
        // own spot. Returns null when nothing else overlaps.
        foreach(var go in Physics2D.OverlapBoxAll(pos,size,0)){
            if(go.gameObject != obj){return go;}
        }
        return null;
    }

    /// <summary>
    /// Keeps each sprite's RGB and replaces only alpha. Update therefore calls it after tinting,
    /// because assigning a colour also replaces alpha.
    /// </summary>
    void setAlpha(GameObject obj,float value){
        SpriteRenderer[] sprites = holdedObj.GetComponentsInChildren<SpriteRenderer>();
        foreach(SpriteRenderer sprite in sprites){
            sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,value);
        }
    }

}
