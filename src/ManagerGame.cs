/*
 * Runs one puzzle level in the game scene: it parses a level's text grid into a char matrix,
 * spawns tile prefabs, and tracks the player and the bricks that are pushed onto goal cells. Awake
 * takes the level number handed over by ManagerScene and calls Reset, which checks the range,
 * tears the old level down with Release, builds the new one with Init and stores the first undo
 * snapshot. MovePlayer validates each step, pushes a brick when one is in the way, records history
 * and checks for completion. A finished level shows a ManagerGUI popup whose answer comes back
 * through OnPopup. LayoutFix splits the screen between the game and menu cameras and re-centers
 * the board when the screen size changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagerGame : MonoBehaviour, InterfacePopup
{
    private static ManagerGame instance = null;

    /// <summary>
    /// LayoutFix converts pixels to world units with the matching factor 0.01.
    /// </summary>
    public const int PIXELS_TO_UNITS = 100;
    /// <summary>
    /// Side of one grid cell in world units; cell centers sit half a cell (0.12) in from their
    /// corner.
    /// </summary>
    public const float UNIT_SIZE = 0.24f;
    /// <summary>
    /// Screen shares of the game and menu camera viewports; the two sum to 1.
    /// </summary>
    public const float gameViewRatio = 0.7f;
    public const float menuViewRatio = 0.3f;

    public const float gameViewWidth = 5.6f;
    public const float menuViewWidth = 2.4f;

    /// <summary>
    /// Seconds without a move attempt before the player starts snoring.
    /// </summary>
    public const float idleTimeMax = 60f;

    /// <summary>
    /// Number of entries in the level data, which is also the highest valid level number.
    /// </summary>
    public int lastLevel;

    [HideInInspector]
    public float screenWidth;
    [HideInInspector]
    public float screenHeight;

    [HideInInspector]
    public Camera cameraGame;
    [HideInInspector]
    public Camera cameraMenu;

    [HideInInspector]
    public GameObject gameView;
    [HideInInspector]
    public GameObject menuView;
    [HideInInspector]
    public GameObject mapView;
    [HideInInspector]
    public GameObject brickView;
    [HideInInspector]
    public GameObject pauseViewPrefab;

    public bool isPaused;

    /// <summary>
    /// 1-based level number; levelIndex is this minus one and indexes the level data.
    /// </summary>
    public int currentLevel = 1;

    private int levelIndex;

    private int mapWidth;
    private int mapHeight;

    /// <summary>
    /// Indexed [row, column] with row 0 at the top; it holds each cell's raw level character, and
    /// MovePlayer tests it only for '#'. Cells past the end of a short line keep the default '\0'.
    /// </summary>
    public char[,] mapMatrix;

    public Player player;
    public List<Brick> brickList = new List<Brick>();

    public int stepCount;
    public int playTime;

    public float idleTime;

    /// <summary>
    /// Undo snapshots; historyIndex always points at the last entry, and with capacity 3 the list
    /// holds at most four: the current state plus three steps back.
    /// </summary>
    private List<History> historyList;
    public int historyCapacity = 3;
    private int historyIndex = -1;

    void InterfacePopup.OnPopup(ButtonType buttonType)
    {
        // Any button of the completion popup lands here: after the last level the About scene
        // loads, otherwise the next level.
        if (this.currentLevel == lastLevel)
        {
            ManagerScene.GetInstance().LoadLevelWithName(Strings.LevelName.About);
        }
        else
        {
            Reset(this.currentLevel + 1);
        }
    }

    public static ManagerGame GetInstance()
    {
        // Unlike the other managers this one is not created on demand; it exists only once the
        // game scene's object has run Awake, and otherwise null is returned after an error is
        // logged.
        if (instance == null)
        {
            Debug.LogError("Game Manager is Null");
        }

        return instance;
    }

    public void SaveHistory()
    {
        History history = new History(player, brickList);
        this.historyList.Add(history);

        // Trace with capacity 3: the fifth entry makes Count 5, so the oldest is dropped and the
        // index goes from 3 to 2 and back to 3, staying at Count - 1.
        if (this.historyList.Count - 1 > historyCapacity)
        {
            this.historyList.RemoveAt(0);
            historyIndex--;
        }

        historyIndex++;
    }

    public void Undo()
    {
        // Index 0 is the starting snapshot written by Reset, so there is nothing earlier to return
        // to.
        if (historyIndex == 0)
        {
            return;
        }

        // The current state's snapshot is discarded and the one before it becomes current.
        this.historyList.RemoveAt(historyIndex);
        historyIndex--;

        History history = this.historyList[historyIndex];

        // Brick objects under brickView are destroyed and the list is rebuilt from the snapshot's
        // cell indices; stepCount is left unchanged.
        foreach (Transform brick in this.brickView.transform)
        {
            GameObject.Destroy(brick.gameObject);
            this.brickList.Clear();
        }

        List<int[]> brickIndexList = history.GetBrickIndexList();
        for (int i = 0; i < brickIndexList.Count; ++i)
        {
            int[] brickIndex = brickIndexList[i];
            Brick brick = new Brick(brickIndex[0], brickIndex[1]);
            this.brickList.Add(brick);
        }

        // The player moves to the snapshot's cell only after the bricks are rebuilt.
        player.MovePosition(history.playerIndexX, history.playerIndexY);
    }

    public static GameObject InstantiatePrefab(GameObject prefab, Transform parent, int x, int y, float z)
    {
        GameObject go = Instantiate(prefab) as GameObject;
        go.transform.parent = parent;
        // Cell (x, y) maps to its center, with y growing downward: (2, 1) lands at (0.60, -0.36)
        // in the parent's space.
        go.transform.localPosition = new Vector3(x * UNIT_SIZE + 0.12f, -y * UNIT_SIZE - 0.12f, z);

        return go;
    }

    /// <summary>
    /// Same mapping as InstantiatePrefab, for callers that need only the coordinates.
    /// </summary>
    public static Vector2 GetPosition(int x, int y)
    {
        float posX = x * UNIT_SIZE + 0.12f;
        float posY = -y * UNIT_SIZE - 0.12f;

        return new Vector2(posX, posY);
    }

    public void Reset(int nextLevel)
    {
        Debug.Log("Level to Load : " + nextLevel);

        // Out-of-range levels are rejected before anything is torn down, so the current level
        // stays playable.
        if (!CheckLevelIndex(nextLevel))
        {
            return;
        }

        Release();

        Init(nextLevel);
        // The first snapshot is the untouched level, which Undo never removes.
        SaveHistory();
    }

    public void ChangeLevel(ButtonType buttonType)
    {
        // Any value other than Next goes back one level; stepping past the first or last level
        // stops at CheckLevelIndex.
        if (buttonType == ButtonType.Next)
        {
            Reset(this.currentLevel + 1);
        }
        else
        {
            Reset(this.currentLevel - 1);
        }
    }

    public void Pause()
    {
        this.isPaused = true;
        Instantiate(pauseViewPrefab);
    }

    public void Resume()
    {
        // Only the flag is cleared; removing the pause view is left to the caller, such as
        // ManagerQuit on Escape.
        this.isPaused = false;
    }

    private void SaveTopNotchLevel(int saveLevel)
    {
        // The default of -1 lets any level count as higher the first time; the stored value only
        // ever rises.
        int savedTopNotchLevel = PlayerPrefs.GetInt(Strings.PlayerPrefsKey.TopNotchLevel, -1);
        if (saveLevel > savedTopNotchLevel)
        {
            PlayerPrefs.SetInt(Strings.PlayerPrefsKey.TopNotchLevel, saveLevel);
        }
    }

    private void SaveCurrentLevel(int saveLevel)
    {
        PlayerPrefs.SetInt(Strings.PlayerPrefsKey.CurrentLevel, saveLevel);
    }

    void Awake()
    {
        instance = this;

        // Must be set before Reset, since CheckLevelIndex compares against it.
        lastLevel = ManagerData.GetLevelDataAll().Length;

        pauseViewPrefab = Resources.Load<GameObject>("Prefabs/ViewPause");

        isPaused = false;

        // GetValue logs an error and returns null when no level was handed over, and level 1 is
        // used then.
        object levelToLoad = ManagerScene.GetInstance().GetValue("LevelToLoad");

        if (levelToLoad != null)
        {
            this.currentLevel = (int)levelToLoad;
        }
        else
        {
            this.currentLevel = 1;
        }

        Reset(this.currentLevel);
    }

    void Update()
    {
        // idleTime grows every frame and is cleared only by MovePlayer; crossing 60 s starts
        // snoring and the next move attempt stops it.
        idleTime += Time.deltaTime;
        if (!this.player.IsSnoring && idleTime >= idleTimeMax)
        {
            this.player.IsSnoring = true;
        }
        else if(this.player.IsSnoring && idleTime < idleTimeMax)
        {
            this.player.IsSnoring = false;
        }

        // Called every frame but does work only after a screen size change.
        LayoutFix();
    }

    private void UpdatePlayTime()
    {
        // Runs once a second through InvokeRepeating; seconds under a GUI overlay or pause are not
        // counted.
        if (ManagerGUI.GetInstance().isGUIShow)
        {
            return;
        }

        if (isPaused)
        {
            return;
        }

        playTime++;
    }

    private void Init(int level)
    {
        // Zeroing the cached size forces the LayoutFix at the end of Init to place cameras and
        // board.
        screenWidth = 0;
        screenHeight = 0;

        this.currentLevel = level;
        this.levelIndex = level - 1;

        stepCount = 0;
        playTime = 0;
        historyList = new List<History>();
        historyIndex = -1;

        string data = ManagerData.GetLevelDataAll()[this.levelIndex];
        // Leading and trailing newlines are trimmed so blank edge lines do not count as rows.
        data = data.Trim('\n');

        mapHeight = data.Split('\n').Length;

        // The longest line becomes mapWidth; count also ticks on each '\n' but is reset before the
        // comparison. For "#####\n#@$.#\n#####" mapHeight is 3 and mapWidth 5. mapWidth is only
        // raised here, so it must start at zero, as Release and the field default ensure.
        int count = 0;
        for (int i = 0; i < data.Length; ++i)
        {
            count++;

            if (data[i] == '\n')
            {
                count = 0;
            }

            if (count > mapWidth)
            {
                mapWidth = count;
            }
        }

        mapMatrix = new char[mapHeight, mapWidth];

        // Both child views sit under gameView, so moving gameView in LayoutFix moves the whole
        // board and destroying it removes everything.
        gameView = new GameObject();
        gameView.name = "ViewGame";
        gameView.transform.position = Vector3.zero;

        mapView = new GameObject();
        mapView.name = "ViewMap";
        mapView.transform.parent = gameView.transform;
        mapView.transform.localPosition = Vector3.zero;

        brickView = new GameObject();
        brickView.name = "ViewBrick";
        brickView.transform.parent = gameView.transform;
        brickView.transform.localPosition = Vector3.zero;

        int width = 0;
        int height = 0;

        for (int i = 0; i < data.Length; ++i)
        {
            if (data[i] == '\n')
            {
                width = 0;
                height++;

                continue;
            }

            // Every character is stored, bricks and the player included, so the matrix describes
            // the tiles and not what currently stands on them.
            mapMatrix[height, width] = data[i];

            // '$' is a brick on plain ground, '#' a wall, '.' a goal, '@' the player's start on
            // ground and '_' plain ground; any other character gets no tile.
            if (data[i] == '$')
            {
                GameObject prefab = Resources.Load("Prefabs/Ground") as GameObject;
                InstantiatePrefab(prefab, mapView.transform, width, height, ZPosition.Ground);
                Brick brick = new Brick(width, height);
                this.brickList.Add(brick);
            }
            else if (data[i] == '#')
            {
                GameObject prefab = Resources.Load("Prefabs/Wall") as GameObject;
                InstantiatePrefab(prefab, mapView.transform, width, height, ZPosition.Ground);
            }
            else if (data[i] == '.')
            {
                GameObject prefab = Resources.Load("Prefabs/Ground_Goal") as GameObject;
                InstantiatePrefab(prefab, mapView.transform, width, height, ZPosition.Ground);
            }
            else if (data[i] == '@')
            {
                GameObject prefab = Resources.Load("Prefabs/Ground") as GameObject;
                InstantiatePrefab(prefab, mapView.transform, width, height, ZPosition.Ground);
                // If several '@' appear, the last one becomes the player.
                player = new Player(width, height);
            }
            else if (data[i] == '_')
            {
                GameObject prefab = Resources.Load("Prefabs/Ground") as GameObject;
                InstantiatePrefab(prefab, mapView.transform, width, height, ZPosition.Ground);
            }

            width++;
        }

        MyUtils.ChangeLayerRecursively(gameView, Strings.LayerName.Game);

        // Opening a level unlocks it and remembers it as the level to resume.
        SaveTopNotchLevel(this.currentLevel);
        SaveCurrentLevel(this.currentLevel);

        LayoutFix();
    }

    private void LayoutFix()
    {
        if (screenWidth != Screen.width || screenHeight != Screen.height)
        {
            screenWidth = Screen.width;
            screenHeight = Screen.height;

            // Cameras are looked up by tag again because Release clears the references on every
            // level change.
            if (cameraGame == null)
            {
                cameraGame = GameObject.FindGameObjectWithTag("CameraGame").GetComponent<Camera>();
            }
            if (cameraMenu == null)
            {
                cameraMenu = GameObject.FindGameObjectWithTag("CameraMenu").GetComponent<Camera>();
            }

            // orthographicSize is half the visible height. A map wider than tall fits its width
            // plus one margin cell per side into the 70% viewport; otherwise height plus margins
            // is fitted, so mapHeight 8 gives 10 * 0.24 / 2 = 1.2.
            if (mapWidth > mapHeight)
            {
                float width = screenWidth * gameViewRatio;
                float height = screenHeight;
                float ratio = height / width;
                float size = ratio * (mapWidth + 2) * UNIT_SIZE / 2.0f;

                cameraGame.orthographicSize = size;
            }
            else
            {
                cameraGame.orthographicSize = (mapHeight + 2) * UNIT_SIZE / 2.0f;
            }

            KeypadPosition keypadPosition = ManagerSetting.GetKeypadPosition();

            float gameCamPosX;
            float menuCamPosX;
            if (keypadPosition == KeypadPosition.Left)
            {
                // Camera x is the center of its viewport strip in pixels times 0.01: on a
                // 1000-pixel-wide screen with the Left setting the game camera sits at 3.5 and the
                // menu camera at 8.5.
                gameCamPosX = (screenWidth * ManagerGame.gameViewRatio / 2.0f) * 0.01f;
                menuCamPosX = (screenWidth - screenWidth * ManagerGame.menuViewRatio / 2.0f) * 0.01f;

                cameraGame.rect = new Rect(0.0f, 0.0f, ManagerGame.gameViewRatio, 1.0f);
                cameraMenu.rect = new Rect(ManagerGame.gameViewRatio, 0.0f, ManagerGame.menuViewRatio, 1.0f);
            }
            else
            {
                gameCamPosX = (screenWidth - screenWidth * ManagerGame.gameViewRatio / 2.0f) * 0.01f;
                menuCamPosX = (screenWidth * ManagerGame.menuViewRatio / 2.0f) * 0.01f;

                // Otherwise the strips swap: the menu takes the left 30% and the game the right
                // 70%, giving 6.5 and 1.5 on a 1000-pixel screen.
                cameraGame.rect = new Rect(ManagerGame.menuViewRatio, 0.0f, ManagerGame.gameViewRatio, 1.0f);
                cameraMenu.rect = new Rect(0.0f, 0.0f, ManagerGame.menuViewRatio, 1.0f);
            }

            Vector3 camPos = cameraGame.transform.position;
            camPos.x = gameCamPosX;
            cameraGame.transform.position = camPos;

            Vector3 menuCamPos = cameraMenu.transform.position;
            menuCamPos.x = menuCamPosX;
            cameraMenu.transform.position = menuCamPos;

            if (gameView == null)
            {
                gameView = GameObject.Find("ViewGame");
            }

            Vector3 boardPos = Vector3.zero;
            // The board's top-left corner goes half the map width left of the game camera and half
            // the map height up, which centers the grid on that camera.
            boardPos.x = cameraGame.transform.position.x - mapWidth * UNIT_SIZE / 2.0f;
            boardPos.y = boardPos.y + mapHeight * UNIT_SIZE / 2.0f;
            boardPos.z = 10.0f;

            gameView.transform.position = boardPos;

            if (menuView == null)
            {
                // The menu view is found by name in the scene and moved only horizontally, under
                // the menu camera.
                menuView = GameObject.Find("ViewMenu");
            }

            Vector3 menuPos = Vector3.zero;
            menuPos.x = cameraMenu.transform.position.x;
            menuPos.z = 10.0f;
            menuView.transform.position = menuPos;
        }
    }

    public void MovePlayer(Direction toDirection)
    {
        // Cleared before the GUI and pause checks, so even a blocked attempt counts as activity.
        idleTime = 0;

        if (ManagerGUI.GetInstance().isGUIShow)
        {
            return;
        }

        if (isPaused)
        {
            return;
        }

        int curPlayerPosX = this.player.GetIndexX();
        int curPlayerPosY = this.player.GetIndexY();

        switch (toDirection)
        {
            case Direction.Up:
                curPlayerPosY--;
                break;
            case Direction.Down:
                curPlayerPosY++;
                break;
            case Direction.Right:
                curPlayerPosX++;
                break;
            case Direction.Left:
                curPlayerPosX--;
                break;
        }

        // Only walls block, and the cell is read without a bounds check, so levels need walls
        // around every reachable cell.
        if (mapMatrix[curPlayerPosY, curPlayerPosX] != '#')
        {
            Brick movedBrick = null;
            // If several bricks share the target cell, the last one in the list is pushed.
            for (int i = 0; i < this.brickList.Count; ++i)
            {
                Brick curBrick = this.brickList[i];
                if (curBrick.GetIndexX() == curPlayerPosX && curBrick.GetIndexY() == curPlayerPosY)
                {
                    movedBrick = curBrick;
                }
            }

            bool isPositionUpdated = false;
            // With a brick in the way, the step happens only when the brick's UpdatePosition
            // returns true; otherwise the player stays put and no step is counted.
            if (movedBrick == null)
            {
                isPositionUpdated = true;
            }
            else if (movedBrick.UpdatePosition(toDirection))
            {
                isPositionUpdated = true;
            }

            if (isPositionUpdated)
            {
                ManagerSound.playEffect(ManagerSound.MoveBox);

                // The first successful step of a level starts the once-a-second play timer, which
                // Release cancels.
                if (stepCount == 0)
                {
                    this.InvokeRepeating("UpdatePlayTime", 1.0f, 1.0f);
                }

                player.MovePosition(curPlayerPosX, curPlayerPosY);

                stepCount++;

                SaveHistory();

                CheckComplete();
            }
        }
    }

    private void CheckComplete()
    {
        bool isCompleted = true;
        // An empty brick list counts as completed.
        foreach (Brick brick in this.brickList)
        {
            if (!brick.isGoal)
            {
                isCompleted = false;
                break;
            }
        }

        if (isCompleted)
        {
            ManagerSound.playEffect(ManagerSound.Complete);
            if (this.currentLevel == lastLevel)
            {
                ManagerGUI.GetInstance().Show(PopupType.OKTitle, "Complete!", "Congratulations!!", this);
            }
            else 
            {
                ManagerGUI.GetInstance().Show(PopupType.OKTitle, "Complete!", "Go to Next Level", this);

                // The next level is unlocked and saved as current as soon as the popup appears,
                // before the player answers it.
                this.SaveTopNotchLevel(this.currentLevel + 1);
                this.SaveCurrentLevel(this.currentLevel + 1);
            }
        }
    }

    private bool CheckLevelIndex(int nextLevel)
    {
        if (nextLevel < 1)
        {
            return false;
        }

        if (nextLevel > this.lastLevel)
        {
            return false;
        }

        return true;
    }

    void Release()
    {
        // Stops the play timer started in MovePlayer along with any other pending Invoke on this
        // component.
        CancelInvoke();

        screenWidth = 0;
        screenHeight = 0;

        levelIndex = 0;

        mapMatrix = null;
        mapWidth = 0;
        mapHeight = 0;

        brickList.Clear();

        player = null;

        stepCount = 0;
        playTime = 0;

        if (historyList != null)
        {
            historyList.Clear();
            historyList = null;

            historyIndex = -1;
        }

        cameraGame = null;
        cameraMenu = null;

        // Unity's object bool test skips views already destroyed; the children are destroyed
        // before gameView, which holds them.
        if (mapView)
        {
            Destroy(mapView);
            mapView = null;
        }

        if (brickView)
        {
            Destroy(brickView);
            brickView = null;
        }

        if (gameView)
        {
            Destroy(gameView);
            gameView = null;
        }
    }
}
