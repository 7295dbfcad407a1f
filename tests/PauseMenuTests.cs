/*
 * Drives the PauseMenu script through the host's command language and checks what pausing changes:
 * time scale, volume, cursor, quality level, the GUI drawn and scene loads. Each test begins with
 * a "scenes" command, which resets the engine to a fresh first scene.
 */
using UnityEngine;
using Xunit;

/// <summary>The pause menu of a race scene; its panel is centred on the 800 by 600 screen.</summary>
public class PauseMenuTests : SceneTest
{
    private void PauseInRace()
    {
        // The half second lets Start run, and in a race the menu hides the cursor from the outset.
        Run("scenes race \"main menu\"", "add PauseMenu mainMenuSceneName=\"main menu\" pauseMenuFont=Arial", "wait 0.5");
        Assert.False(Screen.showCursor);
        Run("key escape", "wait 0.1");
    }

    [Fact]
    public void Escape_pauses_and_Main_Menu_restores_time_and_sound_before_it_leaves()
    {
        PauseInRace();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Screen.showCursor);
        Assert.True(Drew("Pause Menu"));
        // The menu's buttons sit at x 400, the screen's centre, and start at y 275, 50 apart.
        Run("click 400 275", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void Pause_holds_waits_and_the_clock_until_a_second_escape()
    {
        Run("scenes loading \"truck beach\"", "add PauseMenu", "add GUIText to Clock", "add timer to Clock", "add truckbeachload");
        GUIText clock = (GUIText)Object("Clock").GetComponent(typeof(GUIText));
        Run("wait 0.5", "key escape", "wait 0.1");
        string held = clock.text;
        // While paused the time scale is 0, so deltaTime is 0, the clock text holds and no
        // WaitForSeconds ends.
        Run("wait 5");
        Assert.Equal(held, clock.text);
        Assert.Equal(0, Application.loadedLevel);
        Run("key escape", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Assert.False(Screen.showCursor);
        Assert.False(Drew("Pause Menu"));
        Run("wait 0.5");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void Graphics_opens_the_quality_column_whose_buttons_set_their_levels()
    {
        PauseInRace();
        Run("click 400 325", "wait 0.1");
        for (int level = 0; level < 6; level++)
        {
            Assert.True(Drew(((QualityLevel)level).ToString()));
            // The quality buttons form a column at x 600, one per level from y 325, 50 apart.
            Run($"click 600 {325 + 50 * level}", "wait 0.1");
            Assert.Equal((QualityLevel)level, QualitySettings.currentLevel);
        }
        Run("click 400 325", "wait 0.1");
        Assert.False(Drew("Fastest"));
        Run("click 400 325", "wait 0.1", "key escape", "wait 0.1");
        Assert.False(Drew("Fastest"));
    }

    [Fact]
    public void Reset_Level_reloads_the_level_which_starts_unpaused()
    {
        Run("scenes \"main menu\" race");
        // A direct load waits for the end of the next frame, so "wait 0.1" finishes it before the
        // menu is added; otherwise the load would remove that menu.
        Application.LoadLevel(1);
        Run("wait 0.1", "add PauseMenu", "wait 0.1", "key escape", "wait 0.1", "click 400 375", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        // Reset Level reloads scene 1, which removes every object not kept, the menu among them.
        Assert.Empty(Engine.Objects);
        Run("add PauseMenu", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Assert.False(Screen.showCursor);
    }
}
