/*
 * Builds the example scene in code: an options window with its toggles, sprites and texts, a cube
 * with a vertical animation cycle, and a hidden loading screen. Under a separate root it adds a
 * sound manager and two audio sources tagged music and VFX. Everything is added while its root is
 * inactive, so the scripts' Awake and OnEnable run only at activation, after every field they read
 * is set. The static helpers are shared with the tests.
 */
using UnityEngine;
using UnityEngine.UI;

// The example's scene, built as a scene load does: fields set on an inactive hierarchy, then activated.
public class World
{
    public GameObject window, cube;
    public Options options;
    public LoadSceneAsync screen;
    public AudioSource music, vfx;

    public World(string sceneName)
    {
        var root = new GameObject("Scene");
        root.SetActive(false);

        window = Child("Options", root);
        options = window.AddComponent<Options>();
        options.soundToggle = Child("Sound toggle", window).AddComponent<Toggle>();
        options.musicToggle = Child("Music toggle", window).AddComponent<Toggle>();
        options.soundButton = Child("Sound button", window).AddComponent<Image>();
        options.musicButton = Child("Music button", window).AddComponent<Image>();
        options.soundEnabledSprite = new Sprite { name = "sound-on" };
        options.soundDisabledSprite = new Sprite { name = "sound-off" };
        options.musicEnabledSprite = new Sprite { name = "music-on" };
        options.musicDisabledSprite = new Sprite { name = "music-off" };
        options.graphicsLowText = Child("Low", window).AddComponent<Text>();
        options.graphicsHighText = Child("High", window).AddComponent<Text>();

        cube = Child("Cube", root);
        var cycle = cube.AddComponent<AnimSimpleCycle>();
        cycle.curveY = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        cycle.duration = 2;

        screen = Loading(sceneName, root);

        var audio = new GameObject("Audio");
        audio.SetActive(false);
        audio.AddComponent<SoundManager>();
        music = Source("Music", SetupSound.SoundType.Music, audio);
        vfx = Source("VFX", SetupSound.SoundType.VFX, audio);

        root.SetActive(true);
        audio.SetActive(true);
    }

    public static LoadSceneAsync Loading(string sceneName, GameObject parent)
    {
        var loading = Child("Loading", parent);
        // The loading object stays inactive even when its parent is activated. Its screen
        // therefore starts hidden and wakes only on a later SetActive(true), by which time loader
        // and bar are set.
        loading.SetActive(false);
        var screen = loading.AddComponent<LoadSceneAsync>();
        screen.loader = loading.AddComponent<DelaySceneLoader>();
        screen.loader.sceneName = sceneName;
        screen.ImageLoad = Child("Bar", loading).AddComponent<Image>();
        return screen;
    }

    public static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static AudioSource Source(string name, SetupSound.SoundType type, GameObject parent)
    {
        var source = Child(name, parent);
        // The AudioSource is added before SetupSound, which fetches it from the same object
        // whenever it applies a mute.
        var audio = source.AddComponent<AudioSource>();
        source.AddComponent<SetupSound>().soundType = type;
        return audio;
    }
}
