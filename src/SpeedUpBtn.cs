/*
 * Cycles the global game speed through multipliers on each button click and shows it as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedUpBtn : MonoBehaviour {
    public int[] multipliers = new int[] { 1, 2, 4 };
    private int currentMultiplier = 0;
    Text text;
	// Use this for initialization
	void Start () {
        // Time.timeScale is global and outlives the scene, so this resets it.
        Time.timeScale = 1;
       
        GetComponent<Button>().onClick.AddListener(listener);
        text = GetComponentInChildren<Text>();
	}

    void listener()
    {
        if (++currentMultiplier > multipliers.Length - 1)
            currentMultiplier = 0;
        Time.timeScale = multipliers[currentMultiplier];
        text.text = multipliers[currentMultiplier]  + "x";
    }
}
