/*
 * Checks the scripts through the stubs with xUnit, ticking Engine by hand and reading transforms,
 * mutes, sprites, saved PlayerPrefs and console output. Most tests share the single World built by
 * the static constructor, so choices one test makes stay in effect for the next. Tests that need a
 * fresh setup build their own objects or World.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Engine state and Options' statics are shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests
{
    static World world;

    static Tests()
    {
        // A fresh temporary file keeps the tests' saved choices out of PlayerPrefs.txt in the
        // working directory.
        PlayerPrefs.path = Path.GetTempFileName();
        world = new World("Level1");
    }

    static string Output(Action action)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        action();
        return output.ToString();
    }

    [Fact]
    public void AnimationCyclesFromThePoseCapturedOnEnableUntilDisabled()
    {
        var cube = new GameObject("Cube");
        cube.SetActive(false);
        var cycle = cube.AddComponent<AnimSimpleCycle>();
        cycle.curveY = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 4));
        cycle.duration = 2;
        cube.transform.position = new Vector3(1, 2, 3);
        cube.SetActive(true);

        // The cube was at y 2 when enabled, and the heights expected below are measured from that
        // pose.
        Engine.Tick(0.5f);
        Assert.Equal(3, cube.transform.position.y, 3);
        Engine.Tick(2);
        Assert.Equal(2, cube.transform.position.y, 3);
        Engine.Tick(0.5f);
        Assert.Equal(3, cube.transform.position.y, 3);

        cycle.enabled = false;
        cycle.enabled = true;
        Engine.Tick(1.75f);
        Engine.Tick(0.25f);
        Assert.Equal(6, cube.transform.position.y, 3);

        // Once disabled, the cube is expected back at the pose of 2 and to stay there while time
        // passes.
        cycle.enabled = false;
        Engine.Tick(2);
        Assert.Equal(2, cube.transform.position.y, 3);
    }

    [Fact]
    public void LoadingScreenHidesTheOtherBranchesAndFollowsTheLoad()
    {
        var root = new GameObject("Root");
        var menu = World.Child("Menu", root);
        var hud = World.Child("Hud", root);
        var health = World.Child("Health", hud);
        var screen = World.Loading("Level2", hud);
        string loaded = null;
        SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;

        var output = Output(() =>
        {
            screen.gameObject.SetActive(true);
            // Showing the loading screen must switch off the other branches: menu beside its
            // ancestor and health beside itself.
            Assert.False(menu.activeSelf || health.activeSelf);
            Assert.Equal(0.1f, screen.ImageLoad.rectTransform.localScale.x);
            // The stub's load gains 0.25 progress per Tick, so after two ticks the bar's x scale
            // should read 0.5.
            Engine.Tick(0.1f);
            Engine.Tick(0.1f);
            Assert.Equal(0.5f, screen.ImageLoad.rectTransform.localScale.x);
            // The fourth Tick brings progress to 1, which completes the load and raises
            // sceneLoaded with Level2.
            Engine.Tick(0.1f);
            Engine.Tick(0.1f);
        });
        Assert.Equal("Level2", loaded);
        Assert.Contains("LOADED", output);
    }

    [Fact]
    public void GraphicsLevelIgnoresCaseAndFallsBackToLow()
    {
        var options = world.options;
        // Lower-case high still selects quality level 2, while medium matches nothing and falls
        // back to 0.
        options.SetGraphicsLevel("high");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(options.alpha, options.graphicsLowText.color.a);
        options.SetGraphicsLevel("medium");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void ChoicesAreSavedOnHideAndReadBackOnShow()
    {
        // While an Options exists, a second World's window is expected to have none. Destroying
        // the current one lets the next World keep its own.
        Assert.Null(new World("Level1").window.GetComponent<Options>());
        Options.Destroy(world.options);
        world = new World("Level1");
        Assert.NotNull(world.window.GetComponent<Options>());

        var options = world.options;
        options.SetSoundState(false);
        options.SetMusicState(true);
        options.SetGraphicsLevel("high");
        world.window.SetActive(false);
        // Off is saved as -1 and on as 1. High is saved as 1, though the quality level set for it
        // is 2.
        Assert.Equal(-1, PlayerPrefs.GetInt(GameManager.soundEnabled));
        Assert.Equal(1, PlayerPrefs.GetInt(GameManager.musicEnabled));
        Assert.Equal(1, PlayerPrefs.GetInt(GameManager.graphicsLevelName));
        Assert.False(Options.IsSoundEnabled());
        Assert.True(Options.IsMusicEnabled());

        PlayerPrefs.SetInt(GameManager.soundEnabled, 1);
        PlayerPrefs.SetInt(GameManager.musicEnabled, -1);
        PlayerPrefs.SetInt(GameManager.graphicsLevelName, 0);
        world.window.SetActive(true);
        Assert.True(options.soundToggle.isOn);
        Assert.False(options.musicToggle.isOn);
        Assert.Equal(1, options.graphicsLowText.color.a);
        Assert.Contains("https://example.com/", Output(() => options.OpenLink("https://example.com/")));
    }

    [Fact]
    public void EachChoiceMutesOnlyItsOwnSourceAndShowsOnTheWindow()
    {
        var o = world.options;
        o.SetSoundState(true);
        o.SetMusicState(true);
        // Each row pairs a choice with its setter, its own source, the other source, its button
        // and its toggle.
        foreach (var (kind, set, source, other, button, toggle) in new[] {
            ("sound", (Action<bool>)o.SetSoundState, world.vfx, world.music, o.soundButton, o.soundToggle),
            ("music", o.SetMusicState, world.music, world.vfx, o.musicButton, o.musicToggle) })
        {
            set(false);
            Assert.True(source.mute && !other.mute && !toggle.isOn);
            Assert.Equal(kind + "-off", button.sprite.name);
            set(true);
            Assert.True(!source.mute && toggle.isOn);
            Assert.Equal(kind + "-on", button.sprite.name);
        }
    }

    [Fact]
    public void SoundManagerAppliesTheSavedChoicesAtStart()
    {
        PlayerPrefs.SetInt(GameManager.soundEnabled, -1);
        PlayerPrefs.SetInt(GameManager.musicEnabled, -1);
        Assert.Contains("Disable sound\nDisable music\n", StartSoundManager());
        Assert.True(world.vfx.mute && world.music.mute);
        // With the file gone every key is missing, and both choices are expected to come back
        // enabled.
        File.Delete(PlayerPrefs.path);
        Assert.Contains("Enable sound\nEnable music\n", StartSoundManager());
        Assert.False(world.vfx.mute || world.music.mute);
    }

    /// <summary>
    /// The manager's Start runs on this Tick, when Frame starts newly live behaviours, and its
    /// output is captured.
    /// </summary>
    static string StartSoundManager() => Output(() =>
    {
        new GameObject("Audio").AddComponent<SoundManager>();
        Engine.Tick(0.1f);
    });
}
