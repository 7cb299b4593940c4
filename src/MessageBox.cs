/*
 * Shows pop-up message frames cloned from a template onto the scene's Canvas, reachable through
 * the static Instance set in Awake. Boxes with a button allow only one at a time: a static flag
 * blocks new ones until any button in the open box is clicked. Callers can attach their own
 * action, or a purchase by product id, to that button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MessageBox : MonoBehaviour {
    public GameObject frame;
    public static MessageBox Instance = null;
    static bool alreadyInScene = false;

	// Use this for initialization
	void Awake () {
        Instance = this;
	}

    public GameObject Show(string msg)
    {
        // The text is written into the template before cloning, so the copy carries it.
        frame.transform.Find("MsgText").GetComponent<Text>().text = msg;
        GameObject frTemp = Instantiate(frame);
        frTemp.transform.parent = FindObjectOfType<Canvas>().transform;
        frTemp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.5f, 0.5f);
        return frTemp;
    }

    public void ShowCustom(string msg, string btnText, UnityAction func)
    {
        var t = Show(msg, btnText);
        if (t != null)
            t.onClick.AddListener(func);
    }

    Button Show(string msg, string btnText)
    {
        if (alreadyInScene)
            return null;
        GameObject frTemp = Show(msg);
        var lastBtn = frTemp.GetComponentInChildren<Button>();
        lastBtn.GetComponentInChildren<Text>().text = btnText;

        foreach (var item in frTemp.GetComponentsInChildren<Button>())
        {
            item.onClick.AddListener(() =>
            {
                alreadyInScene = false;
            });
        }

        alreadyInScene = true;
        return lastBtn;
    }

    public void ShowBuyMsg(string msg, string btnText, string id)
    {
        Button b = Show(msg, btnText);
        if (b != null)
        {
            var act = new UnityAction<string>(IAPManager.Instance.BuyProductById);
            b.onClick.AddListener(() =>
            {
                act.Invoke(id);
            });
        }
    }
}
