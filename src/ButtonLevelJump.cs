/*
 * Opens the level jump scroll view through ManagerGUI when clicked.
 */
using UnityEngine;

public class ButtonLevelJump : ButtonSprite
{

	public override void OnClick ()
	{
		ManagerGUI.GetInstance().ShowLevelJumpScrollView();
	}

}
