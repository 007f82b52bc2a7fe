/*
 * On click, asks ManagerGame to change level according to the button type set in the inspector.
 */
using UnityEngine;


public class ButtonChangeLevel : ButtonSprite
{

	public ButtonType buttonType;

	public override void OnClick()
	{
		ManagerGame.GetInstance().ChangeLevel(buttonType);
	}

}
