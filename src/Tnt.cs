/*
 * Exploding spawns the Explosion prefab at the TNT's position, multiplies its x and y scale by the
 * TNT's own, then hides the TNT; an explosion of scale 1 from a TNT of scale 2 ends up at 2.
 */
using UnityEngine;

public class Tnt : Explosive {

    public GameObject Explosion;

    public Vector2 startPos;

    public override void Explode(){
        var explosion = Instantiate(Explosion,transform.position,new Quaternion(0f,0f,0f,0f));
        explosion.transform.localScale = new Vector3(explosion.transform.localScale.x*this.transform.localScale.x,explosion.transform.localScale.y*this.transform.localScale.y,explosion.transform.localScale.z);
        gameObject.SetActive(false);
    }

}
