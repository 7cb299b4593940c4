/*
 * Holds one text per language, indexed in the order the tooltip lists.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextTranslator : MonoBehaviour {

	[Header("The text in different languages")]
	[Tooltip("[0] - English | [1] - Polish")]
	[TextArea]
	public string[] Texts;
}
