/*
 * Covers the Setting and About scenes, a SampleInfo component and two debug printers, each
 * starting from the Start scene the Play constructor opens. Each setting is a toggle stored as an
 * int in PlayerPrefs. The tests check its label, the stored value and the sound lines in printed.
 * Clearing printed before the action under test keeps earlier output from satisfying the checks.
 */
using UnityEngine;
using Xunit;

public class OtherScenes : Play
{
    [Fact]
    public void Settings_default_on_and_right_and_are_read_back_by_a_new_start()
    {
        // The keypad label names the side a click switches to, so the default shows Left.
        Assert.Contains("ButtonBGSound: On\nButtonEffectSound: On\nButtonKeypadPosition: Left", Do("click ButtonSetting"));

        Do("click ButtonBGSound", "click ButtonEffectSound", "click ButtonKeypadPosition");
        // Starting again on the same prefs file acts as a later run that reads the saved toggles
        // back.
        Host.Start(prefs);

        Assert.Contains("ButtonBGSound: Off\nButtonEffectSound: Off\nButtonKeypadPosition: Right", Do("click ButtonSetting"));
    }

    [Fact]
    public void BG_sound_stops_and_starts_the_music()
    {
        Do("click ButtonSetting");
        printed.GetStringBuilder().Clear();

        Assert.Contains("ButtonBGSound: Off", Do("click ButtonBGSound"));
        // Off is stored as 0; the fallback of 1 makes a missing key fail the check.
        Assert.Equal(0, PlayerPrefs.GetInt(Strings.PlayerPrefsKey.IsBGSound, 1));
        Assert.Contains("sound: stop BG", printed.ToString());
        Assert.DoesNotContain("sound: play BG", printed.ToString());

        Assert.Contains("ButtonBGSound: On", Do("click ButtonBGSound"));
        Assert.Contains("sound: play BG (loop)", printed.ToString());
    }

    [Fact]
    public void Effect_sound_off_silences_buttons_and_moves()
    {
        Do("click ButtonSetting");
        Assert.Contains("ButtonEffectSound: Off", Do("click ButtonEffectSound"));
        // Output is cleared after the toggle click, so only the navigation and the move are
        // checked for silence. The move still counts as one step.
        printed.GetStringBuilder().Clear();

        Do("click ButtonGotoMain", "click ButtonContinue", "click ButtonRight");

        Assert.Equal(1, Game.stepCount);
        Assert.DoesNotContain("sound: play", printed.ToString());
    }

    [Fact]
    public void Keypad_position_names_the_other_side_and_moves_the_game_view()
    {
        Do("click ButtonSetting");

        Assert.Contains("ButtonKeypadPosition: Right", Do("click ButtonKeypadPosition"));
        // One click stores Left, and -1 as the fallback catches a missing key.
        Assert.Equal((int)KeypadPosition.Left, PlayerPrefs.GetInt(Strings.PlayerPrefsKey.KeypadPosition, -1));

        Assert.Contains("game view: left", Do("click ButtonGotoMain", "click ButtonContinue"));
    }

    [Fact]
    public void Escape_in_Setting_and_About_opens_Start()
    {
        Assert.StartsWith("== 0Start ==", Do("click ButtonSetting", "esc"));
        Assert.StartsWith("== 0Start ==", Do("click ButtonAbout", "esc"));
    }

    [Fact]
    public void Credits_scroll_up_and_start_again_past_18()
    {
        Do("click ButtonAbout");
        Transform credits = GameObject.Find("AnimateTextContainer").transform;

        // Checks of 16 to 18 after 16 seconds and 0 to 2 after 18 seconds show the container
        // climbing and then restarting low once past 18.
        Do("wait 16");
        Assert.InRange(credits.localPosition.y, 16, 18);
        Do("wait 2");
        Assert.InRange(credits.localPosition.y, 0, 2);
        Assert.StartsWith("== 0Start ==", Do("click ButtonGotoMain"));
    }

    [Fact]
    public void SampleInfo_link_opens_the_address()
    {
        new GameObject("Info").AddComponent<SampleInfo>();

        // A zero wait lets the new component draw its link button; clicking it logs the address it
        // opens.
        Assert.Contains("[http://itween.pixelplacement.com]", Do("wait 0"));
        Do("gui http://itween.pixelplacement.com");
        Assert.Contains("open url: http://itween.pixelplacement.com", printed.ToString());
    }

    [Fact]
    public void PrintMap_and_PrintPosition_log_what_they_are_given()
    {
        DebugUtil.PrintMap("Map", 2, 2, new[,] { { '#', '@' }, { '$', '.' } });
        new MyGameObject().PrintPosition();

        Assert.Contains("[ Map ]", printed.ToString());
        // Rows are printed top to bottom. Carriage returns are stripped so the check does not
        // depend on the platform's line ending.
        Assert.Contains("#@\n$.\n", printed.ToString().Replace("\r", ""));
        Assert.Contains("[ Position ] : 0 : 0", printed.ToString());
    }
}
