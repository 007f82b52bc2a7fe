/*
 * Shows the saved current level, padded to width two in blue rich text, or level 1 when none is
 * stored.
 */
using UnityEngine;

public class TextCurrentLevel : MonoBehaviour
{
	private TextMesh textMesh;
	private int currentLevel;
	private string textFormat;

	void Awake ()
	{
		textMesh = GetComponent<TextMesh>();
		textFormat = "Current Level <color=#5aaeff>{0, 2}</color>";
	}
	
	void Start ()
	{
		currentLevel = PlayerPrefs.GetInt(Strings.PlayerPrefsKey.CurrentLevel, -1);
		// A stored -1 is treated the same as a missing key.
		if (currentLevel == -1) {
			currentLevel = 1;
		}
		textMesh.text = string.Format(textFormat, currentLevel);
	}
	
}
