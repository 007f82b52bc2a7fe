/*
 * Asks for confirmation in a yes/no popup and passes itself as the callback; only a YES answer
 * resets the current level.
 */
using UnityEngine;

public class ButtonReset : ButtonSprite, InterfacePopup
{
	void InterfacePopup.OnPopup (ButtonType buttonType)
	{
		if(buttonType == ButtonType.YES) {
			ManagerGame.GetInstance().Reset(ManagerGame.GetInstance().currentLevel);
		}
	}

	public override void OnClick ()
	{
		ManagerGUI.GetInstance().Show(PopupType.YesNoTitle, "RESET", "Do you really want RESET this level?", this);
	}

}
