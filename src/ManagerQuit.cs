/*
 * Handles the Escape key in each scene that has this component, closing the topmost thing first:
 * an open ManagerGUI overlay, then a Popup-tagged object such as the pause view, and only then a
 * scene-specific action. It also listens to the quit confirmation and quits only on YES.
 */
using UnityEngine;

public class ManagerQuit : MonoBehaviour, InterfacePopup
{

    void InterfacePopup.OnPopup(ButtonType buttonType)
    {
        if(buttonType == ButtonType.YES)
        {
            ManagerScene.GetInstance().Quit();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ManagerGUI.GetInstance().isGUIShow)
            {
                ManagerGUI.GetInstance().CloseAll();
                return;
            }

            GameObject popup;
            if (popup = GameObject.FindGameObjectWithTag(Strings.Tags.Popup))
            {
                Destroy(popup);
                // The pause view is the one tagged popup; closing it lets play go on.
                ManagerGame.GetInstance().Resume();
                return;
            }

            // In the game scene Escape opens the exit menu; Setting and About return to Start; any
            // other scene asks before quitting.
            if (Application.loadedLevelName.Equals(Strings.LevelName.Game))
            {
                ManagerGUI.GetInstance().ShowGameExitMenu();
            }
            else if (Application.loadedLevelName.Equals(Strings.LevelName.Setting))
            {
                ManagerScene.GetInstance().LoadLevelWithName(Strings.LevelName.Start);
            }
            else if (Application.loadedLevelName.Equals(Strings.LevelName.About))
            {
                ManagerScene.GetInstance().LoadLevelWithName(Strings.LevelName.Start);
            }
            else
            {
                ManagerGUI.GetInstance().Show(PopupType.YesNoTitle, "Quit", "Do you want Really Quit this Game?", this);
            }
        }
    }
}
