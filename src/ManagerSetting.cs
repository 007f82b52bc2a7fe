/*
 * Reads and writes three player settings as PlayerPrefs integers. The keypad side is stored as the
 * enum's integer and defaults to Right. Background and effect sound are stored as 1 or 0 and
 * default to on; any stored value other than 1 reads as off.
 */
using UnityEngine;

/// <summary>
/// The player's settings, saved in PlayerPrefs; the keypad starts on the right and both sounds on.
/// </summary>
public static class ManagerSetting
{
    public static KeypadPosition GetKeypadPosition()
    {
        return (KeypadPosition)PlayerPrefs.GetInt(Strings.PlayerPrefsKey.KeypadPosition, (int)KeypadPosition.Right);
    }

    public static void SetKeypadPosition(KeypadPosition keypadPosition)
    {
        PlayerPrefs.SetInt(Strings.PlayerPrefsKey.KeypadPosition, (int)keypadPosition);
    }

    public static bool GetIsBGSound()
    {
        return PlayerPrefs.GetInt(Strings.PlayerPrefsKey.IsBGSound, 1) == 1;
    }

    public static void SetIsBGSound(bool isBGSound)
    {
        PlayerPrefs.SetInt(Strings.PlayerPrefsKey.IsBGSound, isBGSound ? 1 : 0);
    }

    public static bool GetIsEffectSound()
    {
        return PlayerPrefs.GetInt(Strings.PlayerPrefsKey.IsEffectSound, 1) == 1;
    }

    public static void SetIsEffectSound(bool isEffectSound)
    {
        PlayerPrefs.SetInt(Strings.PlayerPrefsKey.IsEffectSound, isEffectSound ? 1 : 0);
    }
}
