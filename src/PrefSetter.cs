/*
 * Keeps a saved string setting that switches between two values written as "first|second" in
 * values, and shows the matching graphic at start.
 */
using UnityEngine;

public class PrefSetter : MonoBehaviour {
    [SerializeField]
    public string PrefName;
    public string values;


    void Start()
    {
        Debug.Log(ZPlayerPrefs.GetString(PrefName) + " / " + values.Split('|')[1]);
        if (ZPlayerPrefs.GetString(PrefName) == values.Split('|')[1])
        {
            try
            {
                GetComponent<GraphicToggle>().changeSprite();
            }
            catch
            {

            }
        }
    }
    public void Set(string value)
    {
        ZPlayerPrefs.SetString(PrefName, value);
    }

    public void Change()
    {
        var vals = values.Split('|');
        // Example with "on|off": a stored "on" becomes "off", and anything else becomes "on".
        if (ZPlayerPrefs.GetString(PrefName) == vals[0])
            ZPlayerPrefs.SetString(PrefName, vals[1]);
        else
            ZPlayerPrefs.SetString(PrefName, vals[0]);
    }
}
