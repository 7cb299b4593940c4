/*
 * Snaps an object whose name contains WaitingFor's name to this trigger, swaps which listed
 * objects are active, then deactivates itself.
 */
using UnityEngine;

public class TutorialDisabler : MonoBehaviour {

	public GameObject[] ObjectsToDisable;
	public GameObject[] ObjectsToEnable;
	public GameObject WaitingFor;

	void OnTriggerEnter2D (Collider2D collision) {
        Debug.Log(collision.gameObject.name);
        // Substring match, so an instance named "Player(Clone)" matches a WaitingFor named
        // "Player".
        if (collision.gameObject.name.Contains(WaitingFor.name))
        {
            // Keeps the root's own z, so only x and y move.
            collision.gameObject.transform.root.position = new Vector3(transform.position.x, transform.position.y, collision.gameObject.transform.root.position.z);
            for (int d = 0; d < ObjectsToDisable.Length; d++)
            {
                ObjectsToDisable[d].SetActive(false);
            }
            for (int d = 0; d < ObjectsToEnable.Length; d++)
            {
                ObjectsToEnable[d].SetActive(true);
            }
            // Once inactive, this object gets no further trigger events.
            this.gameObject.SetActive(false);
        }
	}
}
