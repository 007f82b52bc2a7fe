/*
 * Shows an OK popup titled Record with the message "Ready..." when clicked.
 */
using UnityEngine;


public class ButtonRecord : ButtonSprite
{
	
	public override void OnClick()
	{
		ManagerGUI.GetInstance().Show(PopupType.OKTitle, "Record", "Ready...", null);
	}
	
}
