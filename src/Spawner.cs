/*
 * Spawns a copy of SpawnObject every 1.5 seconds forever. Each copy lands at a random point within
 * Treshold of Position on each axis, at this object's z.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour {

	public GameObject SpawnObject;
	public Vector2 Position;

	public Vector2 Treshold;

	void Start(){
		StartCoroutine(Spawn());
    }

    IEnumerator Spawn(){
		while(true){
			Instantiate(SpawnObject,new Vector3(Random.Range(Position.x-Treshold.x,Position.x+Treshold.x),Random.Range(Position.y-Treshold.y,Position.y+Treshold.y),this.transform.position.z),new Quaternion(0f,0f,0f,0f));
			yield return new WaitForSeconds(1.5f);
		}
	}

}
