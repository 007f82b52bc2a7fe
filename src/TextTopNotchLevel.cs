/*
 * Shows the saved top-notch level, padded to width two in red rich text, falling back to 1 when
 * unset.
 */
using UnityEngine;

public class TextTopNotchLevel : MonoBehaviour
{
	private TextMesh textMesh;
	private int topNotchLevel;
	private string textFormat;
	
	void Awake ()
	{
		textMesh = GetComponent<TextMesh>();
		textFormat = "Top-Notch Level <color=#ff4848ff>{0, 2}</color>";
	}
	
	void Start ()
	{
		// The -1 default marks a missing key; for example, with no save the text shows 1.
		topNotchLevel = PlayerPrefs.GetInt(Strings.PlayerPrefsKey.TopNotchLevel, -1);
		if (topNotchLevel == -1) {
			topNotchLevel = 1;
		}
		textMesh.text = string.Format(textFormat, topNotchLevel);
	}

}
