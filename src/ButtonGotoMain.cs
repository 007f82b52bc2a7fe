/*
 * Returns to the Start scene when this sprite button is clicked.
 */
using UnityEngine;


public class ButtonGotoMain : ButtonSprite
{

	public override void OnClick()
	{
		ManagerScene.GetInstance().LoadLevelWithName(Strings.LevelName.Start);
	}

}
