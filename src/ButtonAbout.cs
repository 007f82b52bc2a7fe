/*
 * Loads the About scene when this sprite button is clicked.
 */
using UnityEngine;


public class ButtonAbout : ButtonSprite
{

	public override void OnClick()
	{
		ManagerScene.GetInstance().LoadLevelWithName(Strings.LevelName.About);
	}

}
