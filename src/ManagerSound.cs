using UnityEngine;

/// <summary>
/// Plays the background music and the effect sounds. Lazily created like ManagerGUI; the host object
/// survives scene loads, so the music goes on from scene to scene.
/// </summary>
public class ManagerSound : MonoBehaviour
{
    private static ManagerSound instance = null;

    // Clip paths under Resources.
    public const string BG = "Sounds/BG";
    public const string MoveBox = "Sounds/MoveBox";
    public const string Complete = "Sounds/Complete";
    public const string Button = "Sounds/Button";
    public const string Snoring = "Sounds/Snoring";

    private AudioSource bgSource;
    private AudioSource effectSource;
    private AudioSource snoringSource;

    public static ManagerSound GetInstance()
    {
        if (instance == null)
        {
            Debug.Log("New Manager : ManagerSound");
            GameObject go = new GameObject("_ManagerSound");
            instance = go.AddComponent(typeof(ManagerSound)) as ManagerSound;
            GameObject.DontDestroyOnLoad(go);
        }

        return instance;
    }

    /// <summary>
    /// Plays the clip once, unless effect sound is set off.
    /// </summary>
    public static void playEffect(string clip)
    {
        if (ManagerSetting.GetIsEffectSound())
        {
            GetInstance().effectSource.PlayOneShot(Resources.Load<AudioClip>(clip));
        }
    }

    public void playSnoring()
    {
        if (ManagerSetting.GetIsEffectSound())
        {
            snoringSource.Play();
        }
    }

    public void stopSnoring()
    {
        snoringSource.Stop();
    }

    private AudioSource AddSource(string clip, bool loop)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = clip == null ? null : Resources.Load<AudioClip>(clip);
        source.loop = loop;
        return source;
    }

    void Awake()
    {
        bgSource = AddSource(BG, true);
        effectSource = AddSource(null, false);
        snoringSource = AddSource(Snoring, true);
    }

    void Update()
    {
        // The music follows the setting as soon as it changes, in whichever scene.
        if (ManagerSetting.GetIsBGSound() != bgSource.isPlaying)
        {
            if (bgSource.isPlaying)
            {
                bgSource.Stop();
            }
            else
            {
                bgSource.Play();
            }
        }
    }
}
