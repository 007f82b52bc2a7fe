/*
 * Copies ManagerGame's step count into the TextMesh whenever it changes; the -1 start forces the
 * first update.
 */
using UnityEngine;

public class SetTextStep : MonoBehaviour
{
	private int currentStepCount = -1;
	
	void Update()
	{
		if(currentStepCount != ManagerGame.GetInstance().stepCount) {
			currentStepCount = ManagerGame.GetInstance().stepCount;
			TextMesh textMesh = transform.GetComponent<TextMesh>();
			textMesh.text = string.Format("{0}", currentStepCount);
		}
	}
	
}
