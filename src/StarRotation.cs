using UnityEngine;

public class StarRotation : MonoBehaviour {

    public float RotationSpeed;
	
	// Update is called once per frame
	void Update () {
        // Spins about y at 10 times RotationSpeed degrees per second.
        transform.Rotate(new Vector3(0,-10,0) * Time.deltaTime*RotationSpeed);
	}

}
