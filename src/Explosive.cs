using UnityEngine;

public abstract class Explosive : MonoBehaviour {

    public abstract void Explode();

    void OnMouseDown(){
        Explode();
    }
}
