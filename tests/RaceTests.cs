/*
 * Drives a race scene through host command lines and checks the countdown, the finish flag and
 * level load, scoring, popups, the clock text and the screenshot file. Each test builds its scene
 * with Run, hides the images a script is expected to show, and advances time with waits. It then
 * asserts on which objects are active, on Application.loadedLevel, or on the drawn and printed
 * output. Timing checks put one wait just before an expected moment and another just after it, so
 * a script that fires too early or too late fails.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Countdown, finish, score, popups, clock and screenshot in a race scene.</summary>
public class RaceTests : SceneTest
{
    /// <summary>
    /// Each field=name pair gives the startrace field an object, which the tests then look up by
    /// that short name.
    /// </summary>
    private const string Countdown = "add startrace start3GUI=Three start2GUI=Two start1GUI=One startGUI=Go finishGUI=Flag "
        + "startcollider1=C1 startcollider2=C2 startcollider3=C3 startcollider4=C4";

    /// <summary>
    /// Keeps only the active names, in argument order; Object fails the test unless exactly one
    /// object has the name.
    /// </summary>
    private static string[] Shown(params string[] names) => names.Where(n => Object(n).activeSelf).ToArray();

    [Fact]
    public void Countdown_shows_each_image_for_a_second_then_opens_the_start()
    {
        Run("scenes race", Countdown);
        Hide("Three", "Two", "One", "Go", "Flag");
        // Each image gets one second: alone at 0.5 s, colliders still up at 0.95 s, and the last
        // 0.05 s wait crosses into the next second, so four passes end at 4.0 s.
        foreach (string image in new[] { "Three", "Two", "One", "Go" })
        {
            Run("wait 0.5");
            Assert.Equal(new[] { image }, Shown("Three", "Two", "One", "Go"));
            Assert.Equal(4, Shown("C1", "C2", "C3", "C4").Length);
            Run("wait 0.45");
            Assert.Equal(4, Shown("C1", "C2", "C3", "C4").Length);
            Run("wait 0.05");
        }
        // Once Go's second is over, every image and every start collider is hidden, which opens
        // the start.
        Assert.Empty(Shown("Three", "Two", "One", "Go", "C1", "C2", "C3", "C4"));
        // The flag should stay up for about three seconds after entering the finish: still shown
        // at 2.9 s, gone by 3.1 s.
        Run("enter finish", "wait 2.9");
        Assert.True(Object("Flag").activeSelf);
        Run("wait 0.2");
        Assert.False(Object("Flag").activeSelf);
    }

    [Fact]
    public void Finish_trigger_loads_the_finish_three_seconds_later_held_while_paused()
    {
        // Scene 0 is the race and scene 1 the finish, so a load shows as loadedLevel turning 1.
        Run("scenes race \"finish race\"", "add PauseMenu", "add FinishRaceTrigger finishGUI=Flag", "wait 0.1");
        Hide("Flag");
        // One second runs, then the game is paused for five, and the three-second load must not
        // happen while paused.
        Run("enter finish", "wait 1", "key escape", "wait 5");
        Assert.True(Object("Flag").activeSelf);
        Assert.Equal(0, Application.loadedLevel);
        // After unpausing, 1 + 1.8 = 2.8 s of play is still short of three; another 0.3 s reaches
        // 3.1 s and the finish scene loads.
        Run("key escape", "wait 1.8");
        Assert.Equal(0, Application.loadedLevel);
        Run("wait 0.3");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void Another_trigger_shows_no_finish_image_and_loads_nothing()
    {
        Run("scenes race \"finish race\"", Countdown, "add FinishRaceTrigger finishGUI=Flag");
        Hide("Flag");
        Run("enter jump point", "wait 4");
        // The printed log is checked rather than activeSelf, so any show of the flag counts, even
        // a brief one.
        Assert.DoesNotContain("Flag shown", Printed);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void Points_score_once_and_the_score_shows_at_the_top_left()
    {
        Run("scenes race", "add pointsys", "wait 0.1", "enter jump point", "enter drift point", "enter finish", "wait 0.1");
        // The jump and drift points together make 1100, drawn once in a 256 by 128 label at the
        // origin.
        Assert.Contains("Label (0, 0, 256, 128) \"Score: 1100\"", Engine.Drawn);
        // Collected points are removed, so each scores once, while the finish object stays.
        Assert.DoesNotContain(Engine.Objects, o => o.name is "jump point" or "drift point");
        Assert.Contains(Engine.Objects, o => o.name == "finish");
    }

    [Fact]
    public void Popups_show_for_three_seconds_with_the_point_sound()
    {
        Run("scenes race", "add guicontroller jumpGUI=\"jump popup\" driftGUI=\"drift popup\" pointget=ding");
        Hide("jump popup", "drift popup");
        foreach (string point in new[] { "jump", "drift" })
        {
            Run($"enter {point} point", "wait 2.9");
            Assert.True(Object($"{point} popup").activeSelf);
            Run("wait 0.2");
            Assert.False(Object($"{point} popup").activeSelf);
        }
        // Each popup's sound plays once, so two points give two matches.
        Assert.Equal(2, Regex.Matches(Printed, "guicontroller plays ding once").Count);
    }

    [Fact]
    public void Clock_shows_whole_seconds()
    {
        Run("scenes race", "add GUIText to Clock", "add timer to Clock", "wait 12.9");
        // At 12.9 s the text reads 12, so the clock truncates rather than rounds.
        Assert.Equal("Time: 12", ((GUIText)Object("Clock").GetComponent(typeof(GUIText))).text);
    }

    [Fact]
    public void Jump_overwrites_the_screenshot()
    {
        File.WriteAllText("Screenshot.png", "old");
        Run("scenes race", "add screenshot", "wait 0.5");
        // The old three-byte file is still there after half a second without a jump.
        Assert.Equal(3, new FileInfo("Screenshot.png").Length);
        Run("key Jump", "wait 0.1");
        Assert.Equal(0, new FileInfo("Screenshot.png").Length);
        // Deleting the file lets the next run start from a known state.
        File.Delete("Screenshot.png");
    }
}
