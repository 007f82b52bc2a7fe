/*
 * Shows ManagerGame's play time in seconds as hh : mm : ss and updates the text only when the
 * value changes.
 */
using UnityEngine;


public class SetTextPlayTime : MonoBehaviour
{
	
	/// <summary>
	/// Starting at -1 forces the text to be drawn on the first frame.
	/// </summary>
	private int currentTotalSecond = -1;
	
	void Update()
	{
		if(currentTotalSecond != ManagerGame.GetInstance().playTime) {
			currentTotalSecond = ManagerGame.GetInstance().playTime;
			TextMesh textMesh = transform.GetComponent<TextMesh>();
			
			// For example, 3725 seconds gives 01 : 02 : 05.
			var hour = currentTotalSecond / 3600;
			var minute = (currentTotalSecond % 3600) / 60;
			var second = (currentTotalSecond % 3600) % 60;
			
			textMesh.text = string.Format("{0:00} : {1:00} : {2:00}", hour, minute, second);
		}
	}
	
}
