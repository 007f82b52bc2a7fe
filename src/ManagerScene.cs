/*
 * Lazily created singleton that loads scenes and passes values between them through two swapped
 * dictionaries: PutValue writes to one, and each LoadLevelWithName swaps them, so GetValue in the
 * new scene reads what was put before the load while older values are cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagerScene : MonoBehaviour
{
    private static ManagerScene instance = null;

    private Dictionary<string, object> dic1;
    private Dictionary<string, object> dic2;
    private Dictionary<string, object> putDic;
    private Dictionary<string, object> getDic;

    public static ManagerScene GetInstance()
    {
        if (instance == null)
        {
            Debug.Log("New Manager : Scene");
            GameObject go = new GameObject();
            go.name = "_ManagerScene";
            instance = go.AddComponent(typeof(ManagerScene)) as ManagerScene;
            GameObject.DontDestroyOnLoad(go);
        }

        return instance;
    }

    public object GetValue(string key)
    {
        object obj = null;
        try
        {
            // A missing key is logged and returned as null; ManagerGame treats null as level 1.
            obj = getDic[key];
        }
        catch (KeyNotFoundException)
        {
            Debug.LogError("Argument : key(" + key + ") not found");
        }
        return obj;
    }

    public void PutValue(string key, object value)
    {
        // Add throws when the key was already put since the last load, so each key can be handed
        // over once per scene change.
        putDic.Add(key, value);
    }

    private void SwapDic()
    {
        Dictionary<string, object> temp = putDic;

        putDic = getDic;
        getDic = temp;

        putDic.Clear();
    }

    void Awake()
    {
        dic1 = new Dictionary<string, object>();
        dic2 = new Dictionary<string, object>();

        putDic = dic1;
        getDic = dic2;
    }

    public void Quit()
    {
        Debug.Log("Quit");
        Application.Quit();
    }

    public void LoadLevelWithName(string levelName)
    {
        Application.LoadLevel(levelName);
        this.SwapDic();
    }

    public void StartGameWithLevel(int levelToLoad)
    {
        this.PutValue("LevelToLoad", levelToLoad);
        LoadLevelWithName(Strings.LevelName.Game);
    }
}
