/*
 * Pauses the game through the manager, which is found by object name on the first click and cached
 * after that.
 */
using UnityEngine;


public class ButtonPause : ButtonSprite
{
	private ManagerGame manager;


	public override void OnClick()
	{
		if(manager == null) {
			manager = GameObject.Find("_ManagerGame").GetComponent<ManagerGame>();
		}
		manager.Pause();
	}

}
