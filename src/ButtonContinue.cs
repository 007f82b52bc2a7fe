/*
 * Starts the game at the saved current level, or at level 1 when none is stored.
 */
using UnityEngine;


public class ButtonContinue : ButtonSprite
{
	
	public override void OnClick ()
	{
		int currentLevel = PlayerPrefs.GetInt(Strings.PlayerPrefsKey.CurrentLevel, 1);
		ManagerScene.GetInstance().StartGameWithLevel(currentLevel);                    
	}
	
}
