/*
 * Calls ManagerGame's Undo when this sprite button is clicked.
 */
using UnityEngine;


public class ButtonUndo : ButtonSprite
{

	public override void OnClick()
	{
		ManagerGame.GetInstance().Undo();
	}
	
}
