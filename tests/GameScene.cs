/*
 * Drives the game scene through the Play harness. Each test calls Open, which stores a level,
 * restarts the program and presses Continue, then sends click, gui, wait, esc and screen commands
 * through Do. Assertions read three things: the screen text Do returns, the sound lines captured
 * in printed, and the live ManagerGame fields reached through Game. Game is fetched from
 * ManagerGame.GetInstance on every read, so it always reflects the level that is open now.
 */
using UnityEngine;
using Xunit;

public class GameScene : Play
{
    /// <summary>
    /// Saved restarts the host with CurrentLevel set, so the Continue click lands on that level.
    /// The returned screen serves as the untouched baseline in the Undo test.
    /// </summary>
    string Open(int level)
    {
        Saved(Strings.PlayerPrefsKey.CurrentLevel, level);
        return Do("click ButtonContinue");
    }

    /// <summary>
    /// The second index grows on ButtonDown: level 2 starts at (1, 2), and Down moves the player to
    /// (1, 3).
    /// </summary>
    static (int, int) PlayerCell => (Game.player.GetIndexX(), Game.player.GetIndexY());

    [Fact]
    public void Keypad_moves_the_player_and_pushes_a_box_onto_a_goal()
    {
        Open(2);

        // Down then Right puts the player under the box. Up pushes that box one row up onto a
        // goal, drawn as *, while the other box $ and goal . stay on the player's row.
        string screen = Do("click ButtonDown", "click ButtonRight", "click ButtonUp");

        Assert.Contains("######\n#_*__#\n#_@$.#\n#____#\n######\n", screen);
        Assert.Contains("SetTextStep: 3", screen);
        Assert.Contains("sound: play MoveBox", printed.ToString());
    }

    [Fact]
    public void Walls_and_a_box_behind_a_box_block()
    {
        Open(2);

        // Left runs into the wall, and Right meets a box with another box behind it, so the player
        // stays at the start cell.
        Do("click ButtonLeft", "click ButtonRight");
        Assert.Equal((1, 2), PlayerCell);

        Do("click ButtonDown", "click ButtonRight", "click ButtonUp");
        // A further Up would push the box into the top wall, so both the map and the step count of
        // 3 stay unchanged.
        string screen = Do("click ButtonUp");
        Assert.Contains("#_*__#\n#_@$.#", screen);
        Assert.Contains("SetTextStep: 3", screen);
    }

    [Fact]
    public void Play_time_starts_on_the_first_move()
    {
        Open(2);
        // Before any move, waiting leaves the clock at zero; it starts only with the first move.
        Assert.Contains("SetTextPlayTime: 00 : 00 : 00", Do("wait 3"));

        Assert.Contains("SetTextPlayTime: 00 : 00 : 03", Do("click ButtonDown", "wait 2.5"));
    }

    [Fact]
    public void Neither_moves_nor_time_count_while_a_window_is_up()
    {
        Open(2);
        // Escape raises the exit menu, and while it is up neither the click nor the wait has any
        // effect.
        Do("click ButtonDown", "esc");
        int time = Game.playTime;

        Do("click ButtonRight", "wait 3");

        Assert.Equal(time, Game.playTime);
        Assert.Equal((1, 3), PlayerCell);
    }

    [Fact]
    public void Complete_saves_and_opens_the_next_level()
    {
        Open(1);

        // Level 1 is solved by a single Right. Both CurrentLevel and TopNotchLevel are already
        // stored as 2 before ok is pressed, and ok then loads level 2.
        Assert.Contains("window \"Complete!\"\n  Go to Next Level\n  [ok]", Do("click ButtonRight"));
        Assert.Contains("sound: play Complete", printed.ToString());
        Assert.Equal(2, PlayerPrefs.GetInt(Strings.PlayerPrefsKey.CurrentLevel, 0));
        Assert.Equal(2, PlayerPrefs.GetInt(Strings.PlayerPrefsKey.TopNotchLevel, 0));

        Do("gui ok");
        Assert.Equal(2, Game.currentLevel);
    }

    [Fact]
    public void Completing_the_last_level_opens_About()
    {
        Open(3);

        // Level 3 is solved by one Up, and its ok leads to the About scene instead of another
        // level.
        Assert.Contains("Congratulations!!", Do("click ButtonUp"));
        Assert.StartsWith("== 4About ==", Do("gui ok"));
    }

    [Fact]
    public void Undo_steps_back_three_moves_at_most()
    {
        Open(2);
        // The moves are Down (1,3), Right (2,3), Left (1,3), Right (2,3), and the first Undo
        // returns to (1,3). The next Undo steps go to (2,3), then (1,3), and the fourth has no
        // effect, so the player never reaches the start cell (1, 2).
        Do("click ButtonDown", "click ButtonRight", "click ButtonLeft", "click ButtonRight", "click ButtonUndo");
        Assert.Equal((1, 3), PlayerCell);

        Do("click ButtonUndo", "click ButtonUndo", "click ButtonUndo");
        Assert.Equal((1, 3), PlayerCell);
    }

    [Fact]
    public void Undo_does_nothing_at_the_level_start()
    {
        string start = Open(2);

        // With nothing to undo, the screen text stays identical to the one Open returned.
        Assert.Equal(start, Do("click ButtonUndo"));
    }

    [Fact]
    public void Reset_restarts_the_level_only_on_yes()
    {
        Open(2);
        Do("click ButtonDown");

        // No closes the RESET window and keeps the move. Yes returns the player to the start cell
        // and zeroes the step count.
        Assert.Contains("window \"RESET\"", Do("click ButtonReset"));
        Do("gui No");
        Assert.Equal((1, 3), PlayerCell);

        Do("click ButtonReset", "gui yes");
        Assert.Equal((1, 2), PlayerCell);
        Assert.Equal(0, Game.stepCount);
    }

    [Fact]
    public void Next_and_previous_stay_within_the_levels()
    {
        Open(1);
        Do("click ButtonNext");
        Assert.Equal(2, Game.currentLevel);
        // Prev does not go below level 1, and Next from level 3 stays on 3.
        Do("click ButtonPrev", "click ButtonPrev");
        Assert.Equal(1, Game.currentLevel);

        Open(3);
        Do("click ButtonNext");
        Assert.Equal(3, Game.currentLevel);
    }

    [Fact]
    public void Pause_stops_play_until_escape_closes_it()
    {
        Open(2);
        Do("click ButtonDown");
        Assert.Contains("pause view: up", Do("click ButtonPause"));
        int time = Game.playTime;

        // While paused, moves, undo and the clock are all ignored. Escape closes the pause view,
        // after which Right moves from (1,3) to (2,3) and time runs again.
        Do("click ButtonRight", "click ButtonUndo", "wait 3");
        Assert.Equal(time, Game.playTime);
        Assert.Equal((1, 3), PlayerCell);

        Assert.Contains("pause view: none", Do("esc"));
        Do("click ButtonRight", "wait 2");
        Assert.Equal((2, 3), PlayerCell);
        Assert.True(Game.playTime > time);
    }

    [Fact]
    public void Player_snores_after_a_minute_without_input()
    {
        Open(2);

        // Idle time of 58 seconds is not enough; at 60 the looping snore starts, and any move
        // stops it.
        Assert.Contains("snoring: no", Do("wait 58"));
        Assert.Contains("snoring: yes", Do("wait 2"));
        Assert.Contains("sound: play Snoring (loop)", printed.ToString());

        Assert.Contains("snoring: no", Do("click ButtonDown"));
        Assert.Contains("sound: stop Snoring", printed.ToString());
    }

    [Fact]
    public void Escape_opens_the_exit_menu()
    {
        Open(1);
        Assert.Contains("[GO TO MAIN]\n  [QUIT]", Do("esc"));
        Assert.StartsWith("== 0Start ==", Do("gui GO TO MAIN"));

        // Escape in the game offers GO TO MAIN and QUIT. After returning to Start and continuing,
        // QUIT sets Engine.quit.
        Do("click ButtonContinue", "esc", "gui QUIT");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Layout_splits_the_screen_on_the_keypad_side_and_follows_its_size()
    {
        Open(2);
        Camera game = GameObject.FindGameObjectWithTag("CameraGame").GetComponent<Camera>();
        // By default the game camera viewport starts at x 0.3 with width 0.7.
        Assert.Equal((0.3f, 0.7f), (game.rect.x, game.rect.width));

        Saved(Strings.PlayerPrefsKey.KeypadPosition, (int)KeypadPosition.Left);
        // Saving KeypadPosition.Left and continuing moves the viewport to x 0 with the same width.
        Assert.Contains("game view: left", Do("click ButtonContinue"));
        // Continue loads the scene again, so the camera is found again instead of reusing the
        // earlier object.
        game = GameObject.FindGameObjectWithTag("CameraGame").GetComponent<Camera>();
        Assert.Equal((0f, 0.7f), (game.rect.x, game.rect.width));

        // After a resize the camera is re-placed, checked to three decimal places, and the keypad
        // still moves the player.
        Do("screen 1000 480");
        Assert.Equal(3.5f, game.transform.position.x, 3);
        Do("click ButtonDown");
        Assert.Equal((1, 3), PlayerCell);
    }
}
