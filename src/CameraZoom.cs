/*
 * Eases the main camera's orthographic size toward an integer target, which the mouse wheel moves
 * by Step between the min and max.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
	public int cameraCurrentZoom;
	public int cameraZoomMax;
	public int cameraZoomMin;
	public float ZoomSpeed;

    float mobileZoomSpeed;
            
    public int Step = 1;
 
    void Start() {

        Camera.main.orthographicSize = cameraCurrentZoom;
        mobileZoomSpeed = ZoomSpeed / 100f;
    }

	void Update ()
	{

        //****************DESKTOP ZOOM
        Debug.Log("DESTKOP");
        // Each frame Lerp closes a fraction of the remaining gap; for example, ZoomSpeed 5 at 60
        // fps closes about 8 percent per frame.
        Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize,cameraCurrentZoom,Time.deltaTime*ZoomSpeed);
        // Scrolling down raises the target size, which zooms out.
        if (Input.GetAxis ("Mouse ScrollWheel") < 0 && cameraCurrentZoom < cameraZoomMax) {  
			cameraCurrentZoom += Step; 
		}
		if (Input.GetAxis ("Mouse ScrollWheel") > 0 && cameraCurrentZoom > cameraZoomMin) {  
			cameraCurrentZoom -= Step; 
		}

	}
}
