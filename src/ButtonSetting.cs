/*
 * Loads the Setting scene when this sprite button is clicked.
 */
using UnityEngine;


public class ButtonSetting : ButtonSprite
{
	public override void OnClick() {
		ManagerScene.GetInstance().LoadLevelWithName(Strings.LevelName.Setting);
	}
}
