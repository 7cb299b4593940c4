/*
 * Counts clicks on every MenuTnt in one shared static tally; from limit onward each click opens
 * BonusLevel through LevelSelector.
 */
using UnityEngine;

public class MenuTnt : MonoBehaviour {
    static int destroyed = 0;
    public int limit = 25;
    void OnMouseDown()
    {
        destroyed++;
        if (destroyed >= limit)
        {
            FindObjectOfType<LevelSelector>().Select("BonusLevel");
        }
    }
    
}
