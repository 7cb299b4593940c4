/*
 * Slides a UI image back and forth between the camera view's bottom-left and top-right corners,
 * switching its sprite to Sprites[1] on every arrival.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial1 : MonoBehaviour {
    public Sprite[] Sprites;
    public float Speed;
    Vector3[] targets = { Vector3.zero, new Vector3(1, 1, 0) };
    /// <summary>
    /// Starts at 1, so the first leg heads to the top-right corner.
    /// </summary>
    int currentTarget = 1;
	// Use this for initialization
	void Start () {
	    //Convert viewport to world
        for (int i = 0; i < targets.Length; i++)
		{
			// Conversion happens only once here, so later camera movement isn't followed.
			targets[i] = Camera.main.ViewportToWorldPoint(targets[i]);
		}
	}
	
	// Update is called once per frame
	void Update () {
	transform.position = Vector3.Lerp(transform.position, targets[currentTarget], Time.deltaTime * Speed);
        if (reached(targets[currentTarget]))
        {
            GetComponent<Image>().sprite = Sprites[1];
            if (currentTarget == 0)
            {
                currentTarget = 1;
            }
            else
            {
                currentTarget = 0;
            }
        }
	}

    bool reached(Vector3 point)
    {
        if (Vector3.Distance(transform.position, point) < 0.05f)
            return true;
        return false;
    }
}
