/*
 * Pulls every Metallic object inside its trigger toward Pos and turns the magnet to face their
 * average position. Trigger enter and exit events maintain the list of attracted objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class Magnet : MonoBehaviour
{
    public float MagnetForce;
    public Transform Pos;
    List<GameObject> objectsToAttract = new List<GameObject>();
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {  
        float posX=0;
        float posY=0;
        foreach (GameObject obj in this.objectsToAttract)
        {
            // The direction is normalized, so distance does not change the pull. Scaling the
            // impulse by deltaTime keeps the pull per second independent of frame rate.
            obj.GetComponent<Rigidbody2D>().AddForce((Pos.position -  obj.transform.position).normalized * this.MagnetForce * Time.deltaTime,ForceMode2D.Impulse);
            posX+=obj.transform.position.x;
            posY+=obj.transform.position.y;
        }


        var count = objectsToAttract.Count;
        var centre = new Vector3(posX/count,posY/count,0f);
        // With no objects the average would be 0 divided by 0, so the centre falls back to the
        // world origin.
        if(count==0){centre=Vector3.zero;}

        var lookAt = Quaternion.LookRotation(centre-transform.position);

        var fixedRotation = new Quaternion(0,0,0-lookAt.z,0-lookAt.w);

        transform.rotation = Quaternion.Lerp(transform.rotation,fixedRotation,Time.deltaTime*5f);
    }

    void OnTriggerEnter2D(Collider2D col){
        if (col.gameObject.tag == "Metallic"){
            Debug.Log("Metallic object detected!");
            this.objectsToAttract.Add(col.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D col){
        if(col.gameObject.tag == "Metallic"){
            this.objectsToAttract.Remove(col.gameObject);
        }
    }
}
