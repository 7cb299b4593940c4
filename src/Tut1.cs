/*
 * Moves an animated figure around the loop of points and, after each arrival, pauses to play the
 * Animator states listed for the next point, half a second apiece.
 */
using UnityEngine;
using System.Collections;

public class Tut1 : MonoBehaviour
{
    public Vector3[] points;
    public string[] actions;
    public float MoveSpeed;



    int currentPoint = 0;
    Animator animator;
    bool move = true;
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (move)
            transform.position = Vector3.Lerp(transform.position, points[currentPoint], Time.deltaTime * MoveSpeed);
        if (reached(points[currentPoint]))
        {
            move = false;
            // The index advances before DoAction, so arriving at points[0] plays actions[1], and
            // arriving at the last point plays actions[0].
            currentPoint++;
            if (currentPoint > points.Length - 1)
                currentPoint = 0;
            StartCoroutine(DoAction(currentPoint));
        }
    }

    bool reached(Vector3 point)
    {
        if (Vector3.Distance(transform.position, point) < 0.05f)
            return true;
        return false;
    }

    IEnumerator DoAction(int index)
    {
        // States are separated by '|', e.g. "Jump|Wave" plays Jump and then Wave.
        var actns = actions[index].Split('|');

        for (int i = 0; i < actns.Length; i++)
        {
            Debug.Log("Action " + actns[i]);
            animator.Play(actns[i]);
            yield return new WaitForSeconds(0.5f);
        }

        move = true;
    }
}
