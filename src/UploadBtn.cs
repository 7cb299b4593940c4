/*
 * Publishes the edited level through LevelSaver when the button is clicked. It first checks that a
 * Player and an Exit exist and that both text fields hold text; otherwise it shows a MessageBox
 * explaining why.
 */
using UnityEngine;
using UnityEngine.UI;

public class UploadBtn : MonoBehaviour
{
    
    public InputField authorField;
    public InputField lvlNameField;

    public UIFrame NoPlayerFrame;
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(uploadOnClick);
    }

    void uploadOnClick()
    {
        //if level hasnt a player or an exit, show message
        if (GameObject.FindWithTag("Player") == null || GameObject.FindWithTag("Exit") == null)
        {
            MessageBox.Instance.Show("You have to add a player and an exit in order to publish your level!");
            transform.parent.gameObject.SetActive(false);
            return;
        }

        if (isFilled(authorField) && isFilled(lvlNameField))
        {
            var lvlSaver = FindObjectOfType<LevelSaver>();
            lvlSaver.Save(lvlNameField.text, authorField.text);
            GetComponentInChildren<Text>().text = "Uploaded";
            // Removing the listeners makes a second click do nothing, so the level is saved once.
            GetComponent<Button>().onClick.RemoveAllListeners();
        }
        else
            MessageBox.Instance.Show("You have to fill level name & author fields in order to publish your level!");
    }

    bool isFilled(InputField field)
    {
        if (field.text == string.Empty)
            return false;
        if (field.text.Length < 1)
            return false;
        bool valid = false;
        // A field counts as filled only if it has at least one non-whitespace character: "  "
        // fails, while " a" passes.
        for (int i = 0; i < field.text.Length; i++)
        {
            if (!char.IsWhiteSpace(field.text[i]))
                valid = true;
        }
        return valid;
    }
}
