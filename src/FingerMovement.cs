/*
 * Moves a sprite back and forth between a viewport point and the starting position of Target2,
 * easing toward each end with Lerp. On each arrival it shows the next sprite in Sprites, switches
 * ends and starts Wait, which halts movement for half a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FingerMovement : MonoBehaviour
{

    public Sprite[] Sprites;
    public Vector2 target;
    /// <summary>
    /// Index 0 is refreshed from target every frame so it follows the camera; index 1 is fixed once
    /// in Start.
    /// </summary>
    Vector2[] targetsCorrected = new Vector2[2];
    public Transform Target2;

    public float Speed;
    int currentTarget = 0;
    int currentSprite = 0;

    SpriteRenderer renderer;
    bool move = true;

    // Use this for initialization
    void Start()
    {
        renderer = GetComponent<SpriteRenderer>();
        transform.position = Target2.position;
        targetsCorrected[1] = Target2.position;
    }

    // Update is called once per frame
    void Update()
    {
        targetsCorrected[0] = Camera.main.ViewportToWorldPoint(target);
        if (move)
        {
            // Each frame covers Time.deltaTime * Speed of the remaining gap, e.g. 2 * 0.02 = 4%,
            // so the motion slows near the end.
            transform.position = Vector2.Lerp(transform.position, targetsCorrected[currentTarget], Time.deltaTime * Speed);
        }
        if (reached(targetsCorrected[currentTarget]))
        {
            //reset sprites if necessery
            if (currentSprite == Sprites.Length - 1)
                currentSprite = -1;
            renderer.sprite = Sprites[++currentSprite];
            if (currentTarget == 0)
            {
                currentTarget = 1;
            }
            else
            {
                currentTarget = 0;
            }
            StartCoroutine(Wait(.5f));
        }
    }

    bool reached(Vector3 point)
    {
        if (Vector3.Distance(transform.position, point) < 0.05f)
            return true;
        return false;
    }

    IEnumerator Wait(float secs)
    {
        move = false;
        yield return new WaitForSeconds(secs);
        move = true;
    }
}
