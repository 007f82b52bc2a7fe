using UnityEngine;

/// <summary>
/// The player's settings, saved in PlayerPrefs; the keypad starts on the right and both sounds on.
/// </summary>
public static class ManagerSetting
{
    public static KeypadPosition GetKeypadPosition()
    {
        return (KeypadPosition)PlayerPrefs.GetInt(Strings.PlayerPrefabsKey.KeypadPosition, (int)KeypadPosition.Right);
    }

    public static void SetKeypadPosition(KeypadPosition keypadPosition)
    {
        PlayerPrefs.SetInt(Strings.PlayerPrefabsKey.KeypadPosition, (int)keypadPosition);
    }

    public static bool GetIsBGSound()
    {
        return PlayerPrefs.GetInt(Strings.PlayerPrefabsKey.IsBGSound, 1) == 1;
    }

    public static void SetIsBGSound(bool isBGSound)
    {
        PlayerPrefs.SetInt(Strings.PlayerPrefabsKey.IsBGSound, isBGSound ? 1 : 0);
    }

    public static bool GetIsEffectSound()
    {
        return PlayerPrefs.GetInt(Strings.PlayerPrefabsKey.IsEffectSound, 1) == 1;
    }

    public static void SetIsEffectSound(bool isEffectSound)
    {
        PlayerPrefs.SetInt(Strings.PlayerPrefabsKey.IsEffectSound, isEffectSound ? 1 : 0);
    }
}
