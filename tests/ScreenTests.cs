/*
 * Checks the delay scripts of the intro screens and loaders by waiting until just before their
 * delay and just after it, and asserting on Application.loadedLevel both times. LoadsAfter does
 * that bracketing for one script and the target scene index it should load. Other tests cover
 * escape on the controls and credits screens, menu music that survives loads and keeps one copy
 * playing, and a movie texture played on a renderer with its audio. Each test first sets the scene
 * list with a "scenes" command, so the build indices asserted are positions in that list.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Intro screens, menu music, the movie screen, the loaders, and the controls and credits screens.</summary>
public class ScreenTests : SceneTest
{
    /// <summary>Nothing loads before the wait is over; then the scene loads.</summary>
    private void LoadsAfter(string script, float seconds, int scene)
    {
        // The level before the wait is kept so the first assertion proves nothing loaded yet,
        // whatever level the scene started at.
        int before = Application.loadedLevel;
        // Waiting seconds − 0.05 (for example 8.95 for a 9 s delay) lands just before the load.
        // Invariant formatting keeps a decimal point even where the culture would write 8,95.
        Run($"add {script}", FormattableString.Invariant($"wait {seconds - 0.05f}"));
        Assert.Equal(before, Application.loadedLevel);
        // Another 0.1 s reaches seconds + 0.05, just past the delay, where the scene must have
        // loaded.
        Run("wait 0.1");
        Assert.Equal(scene, Application.loadedLevel);
    }

    [Fact]
    public void Intro_screens_lead_to_the_main_menu_with_the_cursor_back()
    {
        const string scenes = "scenes splash \"studio logo\" \"game logo\" \"copyright screen\" \"main menu\"";
        Run(scenes);
        LoadsAfter("LogoLoadDelay", 9, 2);
        // The scene list is set again before the second script, so SceneTime is also measured from
        // the splash and must load index 2.
        Run(scenes);
        LoadsAfter("SceneTime", 5, 2);
        LoadsAfter("CopyrightLoadDelay", 5, 3);
        // The cursor is hidden first so the later assertion shows that MenuLoadDelay turns it back
        // on.
        Screen.showCursor = false;
        LoadsAfter("MenuLoadDelay", 5, 4);
        Assert.True(Screen.showCursor);
    }

    [Theory]
    [InlineData("ferriarticload", "ferri artic")]
    [InlineData("ferribeachload", "ferri beach")]
    [InlineData("ferrimountiansload", "ferri mountians")]
    [InlineData("miniarticload", "mini artic")]
    [InlineData("minibeachload", "mini beach")]
    [InlineData("minimountiansload", "mini mountians")]
    [InlineData("sportsarticload", "sports artic")]
    [InlineData("sportsbeachload", "sports beach")]
    [InlineData("sportsmountiansload", "sports mountians")]
    [InlineData("truckarticload", "truck artic")]
    [InlineData("truckbeachload", "truck beach")]
    public void Loader_opens_its_race_one_second_after_the_loading_screen(string loader, string race)
    {
        // The loading screen is index 0 and the race index 1, so every loader must load index 1
        // after one second.
        Run($"scenes loading \"{race}\"");
        LoadsAfter(loader, 1, 1);
    }

    [Theory]
    [InlineData("controls")]
    [InlineData("credits")]
    public void Escape_goes_back_to_the_main_menu(string screen)
    {
        Run("scenes screen \"main menu\"", $"add {screen}", "wait 1");
        // A second without a key leaves the screen at index 0; escape must then load the main menu
        // at index 1.
        Assert.Equal(0, Application.loadedLevel);
        Run("key escape", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void Menu_music_plays_on_alone_across_loads_until_build_index_4()
    {
        Run("scenes menu credits controls options race",
            "add AudioSource to Music clip=theme", "add MenuMusic to Music",
            "add AudioSource to Copy clip=theme", "add MenuMusic to Copy", "wait 0.1");
        // Two MenuMusic objects with the same clip start together; only the first stays and the
        // copy is destroyed.
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Copy");
        AudioSource music = (AudioSource)Object("Music").GetComponent(typeof(AudioSource));
        // Levels 0 to 3 each add a fresh copy. Music must keep playing as the one object of its
        // name, and theme is printed once overall, so it is never restarted.
        for (int level = 0; level < 4; level++)
        {
            Application.LoadLevel(level);
            Run("add AudioSource to Copy clip=theme", "add MenuMusic to Copy", "wait 0.1");
            Assert.True(music.isPlaying);
            Assert.Single(Engine.Objects, o => o.name == "Music");
        }
        Assert.Single(Regex.Matches(Printed, "Music plays theme"));
        // Loading build index 4 stops the music.
        Application.LoadLevel(4);
        Run("wait 0.1");
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void Movie_plays_on_the_screen_with_its_sound()
    {
        Run("scenes cinema", "add AudioSource to Screen", "add MeshRenderer to Screen",
            "add MovieScreenPlayer to Screen movTexture=Trailer", "wait 0.1");
        GameObject screen = Object("Screen");
        MovieTexture movie = (MovieTexture)((Renderer)screen.GetComponent(typeof(Renderer))).material.mainTexture;
        AudioSource sound = (AudioSource)screen.GetComponent(typeof(AudioSource));
        Assert.Equal("Trailer", movie.name);
        Assert.True(movie.isPlaying);
        // The audio source must play the movie's own audio clip, the same instance, alongside the
        // playing texture.
        Assert.Same(movie.audioClip, sound.clip);
        Assert.True(sound.isPlaying);
    }
}
