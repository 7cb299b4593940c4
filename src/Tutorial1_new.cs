/*
 * Moves a sprite back and forth between the first two viewport points in targets, which are
 * converted to world space every frame so they follow the camera. Each arrival shows the next
 * sprite in Sprites, swaps the goal and pauses movement for half a second through Wait.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Tutorial1_new : MonoBehaviour
{

    public Sprite[] Sprites;
    public Vector2[] targets;
    Vector2[] targetsCorrected;
    public float Speed;
    int currentTarget = 0;
    int currentSprite = 0;

    SpriteRenderer renderer;
    bool move = true;

    // Use this for initialization
    void Start()
    {
        targetsCorrected = new Vector2[targets.Length];
        renderer = GetComponent<SpriteRenderer>();
        renderer.sprite = Sprites[0];
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            targetsCorrected[i] = Camera.main.ViewportToWorldPoint(targets[i]);
        }
        if (move)
        {
            transform.position = Vector2.Lerp(transform.position, targetsCorrected[currentTarget], Time.deltaTime * Speed);
        }
        if (reached(targetsCorrected[currentTarget]))
        {
            //reset sprites if necessery
            if (currentSprite == Sprites.Length - 1)
                currentSprite = -1;
            // With three sprites the index runs 1, 2, 0, 1: setting it to -1 lets the
            // pre-increment land on 0.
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
        // Assigning a Vector2 to position sets z to 0, so this 3D distance matches the 2D target.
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
