/*
 * Draws the game's immediate-mode GUI overlays from one lazily created singleton that survives
 * scene loads: a titled message popup with yes/no or ok buttons, a scrollable list of unlocked
 * levels, and an exit menu. Each Show method sizes a centered rectangle at 60% of the current
 * screen and raises a mode flag, and OnGUI then draws whichever modes are raised. Buttons play a
 * sound and close the overlay. Popup answers go to the listener passed to Show, while level and
 * menu choices reach ManagerScene through Invoke half a second later. isGUIShow is the single flag
 * other managers read to block play input.
 */
using UnityEngine;

public class ManagerGUI : MonoBehaviour
{
    private static ManagerGUI instance = null;

    // popup private property
    private float popupWidthRatio = 0.6f;
    private float popupHeightRatio = 0.6f;
    /// <summary>
    /// NaN until the first Show; the size is recomputed from the screen on every Show, so the
    /// ratios above are the real settings.
    /// </summary>
    private float popupWidth = float.NaN;
    private float popupHeight = float.NaN;
    private string title;
    private string content;
    /// <summary>
    /// Gets at most one OnPopup callback; ClosePopup and CloseAll both drop it.
    /// </summary>
    private InterfacePopup listener;

    // scroll popup private property
    private float levelJumpWidthRatio = 0.6f;
    private float levelJumpHeightRatio = 0.6f;
    private float levelJumpWidth = float.NaN;
    private float levelJumpHeight = float.NaN;

    // gameMenu private property
    private float gameExitMenuWidthRatio = 0.6f;
    private float gameExitMenuHeightRatio = 0.6f;
    private float gameExitMenuWidth = float.NaN;
    private float gameExitMenuHeight = float.NaN;

    /// <summary>
    /// Highest unlocked level, read from PlayerPrefs each time the level list opens; it bounds the
    /// list of level buttons.
    /// </summary>
    private int topNotchLevel = -1;
    /// <summary>
    /// Level chosen in the list, kept here because GoToLevel runs later through Invoke and takes no
    /// argument.
    /// </summary>
    private int clickedLevel = -1;

    /// <summary>
    /// Raised by every Show method and lowered by both ClosePopup and CloseAll; all three modes
    /// share it, so closing any one of them lowers it.
    /// </summary>
    public bool isGUIShow;
    /// <summary>
    /// Selects which popup OnGUI draws; its integer value also serves as the GUI window ID.
    /// </summary>
    public PopupType popupType;

    private Rect popupRect;

    private bool isLevelJumpScrollView;
    private Rect levelJumpScrollWindowRect;
    private Vector2 levelJumpScrollPosition;

    private bool isGameExitMenu;
    private Rect gameExitMenuRect;

    private GUIStyle windowStyle;
    private GUIStyle contentStyle;
    private GUIStyle buttonStyle;

    /// <summary>
    /// Creates the hidden manager object on first use and marks it DontDestroyOnLoad, so the same
    /// instance and its open overlays carry across scene loads.
    /// </summary>
    public static ManagerGUI GetInstance()
    {
        if (instance == null)
        {
            Debug.Log("New Manager : ManagerGUI");
            GameObject go = new GameObject("_ManagerGUI");
            instance = go.AddComponent(typeof(ManagerGUI)) as ManagerGUI;
            GameObject.DontDestroyOnLoad(go);
        }

        return instance;
    }

    public void Show(PopupType _popupType, string _title, string _content, InterfacePopup _listener)
    {
        this.popupType = _popupType;
        this.title = _title;
        this.content = _content;
        this.listener = _listener;

        // Centers a rectangle at 60% of the screen: on 1280x720 the popup is 768x432 with its
        // corner at (256, 144).
        popupWidth = Screen.width * popupWidthRatio;
        popupHeight = Screen.height * popupHeightRatio;
        popupRect = new Rect((Screen.width - popupWidth) / 2, (Screen.height - popupHeight) / 2,
            popupWidth, popupHeight);

        this.isGUIShow = true;
    }

    public void ShowLevelJumpScrollView()
    {
        // Defaults to 1 when nothing has been saved, so the list always offers at least level 1.
        topNotchLevel = PlayerPrefs.GetInt(Strings.PlayerPrefsKey.TopNotchLevel, 1);

        levelJumpWidth = Screen.width * levelJumpWidthRatio;
        levelJumpHeight = Screen.height * levelJumpHeightRatio;
        levelJumpScrollWindowRect = new Rect((Screen.width - levelJumpWidth) / 2, (Screen.height - levelJumpHeight) / 2, levelJumpWidth, levelJumpHeight);

        // Resets scrolling so each opening starts at the top of the list.
        levelJumpScrollPosition = Vector2.zero;

        isLevelJumpScrollView = true;
        isGUIShow = true;
    }

    public void ShowGameExitMenu()
    {
        gameExitMenuWidth = Screen.width * gameExitMenuWidthRatio;
        gameExitMenuHeight = Screen.height * gameExitMenuHeightRatio;
        gameExitMenuRect = new Rect((Screen.width - gameExitMenuWidth) / 2, (Screen.height - gameExitMenuHeight) / 2, gameExitMenuWidth, gameExitMenuHeight);

        isGameExitMenu = true;
        isGUIShow = true;
    }

    /// <summary>
    /// The popup is cleared before the callback so a listener that opens a new popup from OnPopup
    /// is not overwritten; listener is dropped after one call.
    /// </summary>
    void ClosePopup(ButtonType buttonType)
    {
        popupType = PopupType.None;
        isGUIShow = false;
        if (listener != null)
        {
            InterfacePopup popupListener = listener;
            listener = null;
            popupListener.OnPopup(buttonType);
        }
    }

    public void CloseAll()
    {
        popupType = PopupType.None;
        listener = null;

        isLevelJumpScrollView = false;
        isGameExitMenu = false;

        isGUIShow = false;
    }

    void OnGUI()
    {
        // Styles are built once, on the first OnGUI call; buttonStyle is assigned last and acts as
        // the built marker, so a later screen size change does not rescale the fonts.
        if (buttonStyle == null)
        {
            Debug.Log(Screen.width + " x " + Screen.height);

            // Fonts scale with screen width against an 800-pixel baseline: at 1600 wide the ratio
            // is 2, window titles get size 50 and labels and buttons size 48.
            float ratio = (Screen.width / 800.0f);
            windowStyle = new GUIStyle(GUI.skin.window);
            windowStyle.fontSize = Mathf.FloorToInt(25 * ratio);
            // The same texture and black text are set on every state so the window looks the same
            // when focused, hovered or pressed.
            Texture2D tex = Resources.Load<Texture2D>("BG_GUI");
            windowStyle.normal.background = tex;
            windowStyle.normal.textColor = Color.black;
            windowStyle.onNormal.background = tex;
            windowStyle.onNormal.textColor = Color.black;
            windowStyle.focused.background = tex;
            windowStyle.focused.textColor = Color.black;
            windowStyle.onFocused.background = tex;
            windowStyle.onFocused.textColor = Color.black;
            windowStyle.active.background = tex;
            windowStyle.active.textColor = Color.black;
            windowStyle.hover.background = tex;
            windowStyle.hover.textColor = Color.black;
            windowStyle.onHover.background = tex;
            windowStyle.onHover.textColor = Color.black;

            contentStyle = new GUIStyle(GUI.skin.label);
            contentStyle.fontSize = Mathf.FloorToInt(24 * ratio);
            contentStyle.alignment = TextAnchor.MiddleCenter;
            contentStyle.normal.textColor = Color.black;

            buttonStyle = new GUIStyle(GUI.skin.button);
            buttonStyle.fontSize = Mathf.FloorToInt(24 * ratio);
        }

        // Only the two titled popup types are drawn; any other value, None included, draws
        // nothing.
        switch (popupType)
        {
            case PopupType.YesNoTitle:
                GUILayout.Window((int)popupType, popupRect, DrawYesNoTitlePopup, title, windowStyle);
                break;
            case PopupType.OKTitle:
                GUILayout.Window((int)popupType, popupRect, DrawOKTitlePopup, title, windowStyle);
                break;
        }

        if (isLevelJumpScrollView)
        {
            // The returned rectangle is stored back so the window keeps the size layout gives it
            // on the next frame; the popup and exit menu rectangles are not updated this way.
            levelJumpScrollWindowRect = GUILayout.Window(0, levelJumpScrollWindowRect, DrawLevelJumpScrollView, string.Empty, windowStyle);
        }

        if (isGameExitMenu)
        {
            GUILayout.Window(0, gameExitMenuRect, DrawGameExitMenu, string.Empty, windowStyle);
        }
    }

    private void DrawYesNoTitlePopup(int windowID)
    {
        GUILayout.FlexibleSpace();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        GUILayout.Label(content, contentStyle);

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.FlexibleSpace();

        GUILayout.BeginHorizontal();
        // The 50-pixel minimum height is fixed and does not follow the font ratio.
        if (GUILayout.Button("yes", buttonStyle, GUILayout.MinHeight(50)))
        {
            ManagerSound.playEffect(ManagerSound.Button);
            ClosePopup(ButtonType.YES);
        }
        if (GUILayout.Button("No", buttonStyle, GUILayout.MinHeight(50)))
        {
            ManagerSound.playEffect(ManagerSound.Button);
            ClosePopup(ButtonType.NO);
        }
        GUILayout.EndHorizontal();
    }

    private void DrawOKTitlePopup(int windowID)
    {
        GUILayout.FlexibleSpace();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        GUILayout.Label(content, contentStyle);

        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GUILayout.FlexibleSpace();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("ok", buttonStyle, GUILayout.MinHeight(50)))
        {
            ManagerSound.playEffect(ManagerSound.Button);
            // The single ok button reports ButtonType.YES to the listener.
            ClosePopup(ButtonType.YES);
        }
        GUILayout.EndHorizontal();
    }

    private void GoToLevel()
    {
        ManagerScene.GetInstance().StartGameWithLevel(clickedLevel);
    }

    private void DrawLevelJumpScrollView(int windowID)
    {
        levelJumpScrollPosition = GUILayout.BeginScrollView(this.levelJumpScrollPosition);

        // Touch drags move the list by the first finger's frame delta, added to the offset
        // BeginScrollView just returned.
        if (Input.touchCount > 0)
        {
            levelJumpScrollPosition.y += Input.GetTouch(0).deltaPosition.y;
        }

        // One button per unlocked level, numbered from 1 up to and including topNotchLevel.
        for (int i = 1; i <= topNotchLevel; ++i)
        {
            if (GUILayout.Button("Level " + i, buttonStyle))
            {
                ManagerSound.playEffect(ManagerSound.Button);
                // The list closes at once and the level loads half a second later; Invoke finds
                // GoToLevel by name, so renaming it breaks the call without a compile error.
                CloseAll();
                clickedLevel = i;
                Invoke("GoToLevel", 0.5f);
            }
        }

        // The Close button comes after EndScrollView, so it stays below the list instead of
        // scrolling with it.
        GUILayout.EndScrollView();

        // Button
        if (GUILayout.Button("Close", buttonStyle))
        {
            ManagerSound.playEffect(ManagerSound.Button);
            CloseAll();
        }

    }

    private void GoToStart()
    {
        ManagerScene.GetInstance().LoadLevelWithName(Strings.LevelName.Start);
    }

    private void Quit()
    {
        ManagerScene.GetInstance().Quit();
    }

    private void DrawGameExitMenu(int windowID)
    {
        GUILayout.FlexibleSpace();

        GUILayout.BeginVertical();
        // Both choices close every overlay first and act half a second later through Invoke, which
        // calls GoToStart and Quit by their names.
        if (GUILayout.Button("GO TO MAIN", buttonStyle, GUILayout.MinHeight(50)))
        {
            ManagerSound.playEffect(ManagerSound.Button);
            CloseAll();
            Invoke("GoToStart", 0.5f);
        }
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("QUIT", buttonStyle, GUILayout.MinHeight(50)))
        {
            ManagerSound.playEffect(ManagerSound.Button);
            CloseAll();
            Invoke("Quit", 0.5f);
        }
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
    }
}
