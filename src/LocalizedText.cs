/*
 * On Start, fills a UI Text, or a TextMesh when there is no Text, with the translation for key. It
 * can also swap in the font the manager names, and TextMesh text gets each $ turned into a line
 * break.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour {

	public string key;

	public bool ChangeFont = true;


	void Start () {
		
		Text text = GetComponent<Text>();

		Font default_font = Resources.Load<Font>("Fonts/"+LocalizationManager.instance.FontName);
		if(text==null){

			TextMesh tm = GetComponent<TextMesh>();
			
			if(ChangeFont){
				tm.font = default_font;
				var ren = tm.GetComponent<MeshRenderer>();
				ren.sharedMaterial = default_font.material;
			}
			tm.text = LocalizationManager.instance.GetLocalizedValue(key);
			tm.text = tm.text.Replace("$",System.Environment.NewLine);

		} else {

			if(ChangeFont){
				text.font = default_font;
			}
			text.text = LocalizationManager.instance.GetLocalizedValue(key);

		}
	}
}
