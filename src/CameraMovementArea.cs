using UnityEngine;

public class CameraMovementArea : MonoBehaviour {

    //The play area: min x, max x, min y, max y.
    public float[] points = new float[4];
}
