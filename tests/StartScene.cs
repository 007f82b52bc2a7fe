/*
 * Tests the Start scene that the Play constructor brings up. It covers the level labels read from
 * PlayerPrefs, Continue and level jump into the Game scene, popups handled through ManagerGUI, and
 * Escape handling. Saved restarts the program so the start screen reads stored values again. A
 * nested listener checks that a popup opened from inside an answer receives the next answer.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartScene : Play
{
    [Fact]
    public void Start_shows_the_levels_and_plays_the_music()
    {
        // With empty input and fresh prefs, both levels read 1 and the background music loops.
        Host.Run(new StringReader(""), prefs);

        Assert.Contains("TextCurrentLevel: Current Level <color=#5aaeff> 1</color>", printed.ToString());
        Assert.Contains("TextTopNotchLevel: Top-Notch Level <color=#ff4848ff> 1</color>", printed.ToString());
        Assert.Contains("sound: play BG (loop)", printed.ToString());
    }

    [Fact]
    public void Continue_opens_the_saved_current_level()
    {
        Do("click ButtonContinue");
        Assert.Equal(1, Game.currentLevel);

        Saved(Strings.PlayerPrefsKey.CurrentLevel, 2);
        // Host.Screen reads the restarted start screen without sending a command.
        Assert.Contains("Current Level <color=#5aaeff> 2</color>", Host.Screen());

        Assert.StartsWith("== 1Game ==", Do("click ButtonContinue"));
        Assert.Equal(2, Game.currentLevel);
    }

    [Fact]
    public void Level_jump_lists_levels_up_to_the_top_notch_and_opens_the_pick()
    {
        Saved(Strings.PlayerPrefsKey.TopNotchLevel, 2);

        string window = Do("click ButtonLevelJump");
        // With top-notch at 2, the jump list stops at Level 2, and Close removes it.
        Assert.Contains("[Level 2]", window);
        Assert.DoesNotContain("[Level 3]", window);
        Assert.DoesNotContain("[Level", Do("gui Close"));

        Assert.StartsWith("== 1Game ==", Do("click ButtonLevelJump", "gui Level 2"));
        Assert.Equal(2, Game.currentLevel);
    }

    [Fact]
    public void Record_shows_its_popup_until_ok()
    {
        Assert.Contains("window \"Record\"\n  Ready...\n  [ok]", Do("click ButtonRecord"));
        Assert.DoesNotContain("window", Do("gui ok"));
    }

    /// <summary>
    /// Counts answers. On the first answer, which sees 0 before the increment, it opens another
    /// popup with itself as listener, so the second ok must reach that new popup.
    /// </summary>
    class AskAgain : InterfacePopup
    {
        public int answers;
        public void OnPopup(ButtonType buttonType)
        {
            if (answers++ == 0)
                ManagerGUI.GetInstance().Show(PopupType.OKTitle, "Again", "", this);
        }
    }

    [Fact]
    public void A_popup_opened_from_an_answer_takes_its_own_answer()
    {
        AskAgain listener = new AskAgain();
        // The popup is shown directly, without any button click.
        ManagerGUI.GetInstance().Show(PopupType.OKTitle, "First", "", listener);
        Do("gui ok", "gui ok");
        Assert.Equal(2, listener.answers);
    }

    [Fact]
    public void Setting_and_About_open_their_scenes()
    {
        Assert.StartsWith("== 3Setting ==", Do("click ButtonSetting"));
        Assert.StartsWith("== 0Start ==", Do("click ButtonGotoMain"));
        Assert.StartsWith("== 4About ==", Do("click ButtonAbout"));
    }

    [Fact]
    public void Escape_asks_to_quit_and_yes_quits()
    {
        Assert.Contains("window \"Quit\"", Do("esc"));
        // No closes the window without setting Engine.quit.
        Assert.DoesNotContain("window", Do("gui No"));
        Assert.False(Engine.quit);

        Do("esc", "gui yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Escape_closes_an_open_window_first()
    {
        // Escape closes the open level list and leaves the scene on 0Start instead of raising the
        // quit window.
        Assert.DoesNotContain("window", Do("click ButtonLevelJump", "esc"));
        Assert.Equal("0Start", Application.loadedLevelName);
    }
}
