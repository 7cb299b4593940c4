/*
 * Counts a score label up from a start value to a target, appending the number to the label's
 * original text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreSetter : MonoBehaviour {

    int target;
    int counter;
    bool count;
    public string Name;
    string prefix;
    Text text;
    public int counterScale = 50;
    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();
        prefix = text.text;
    }

    // Update is called once per frame
    void Update()
    {
        if (count)
        {
            //stop counting
            if((counter += counterScale) > target)
            {
                counter -= counterScale;
                counterScale = 1;
            }
            if (counter == target)
            {
                this.enabled = false;
            }
            text.text = prefix + counter;
        }
    }
    public void Set(int score, int startValue)
    {
        counter = startValue;
        target = score;
        count = true;
        this.enabled = true;
        Debug.Log(target);
    }
}
