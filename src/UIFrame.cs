/*
 * Hide, when run as a coroutine, deactivates the object after the length of its Animator's first
 * clip.
 */
using UnityEngine;
using System.Collections;

public class UIFrame : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    public IEnumerator Hide()
    {
        yield return new WaitForSeconds(GetComponent<Animator>().runtimeAnimatorController.animationClips[0].length);
        gameObject.SetActive(false);
    }
}
