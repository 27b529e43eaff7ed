/*
 * Applies the saved sound-effect and music flags to SetupSound once, at Start, using the same
 * at-or-above-zero rule as Options. While enabled, it subscribes to scene loads only to log them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour {

	void Awake ()
	{
	}

    private void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnDisable()
    {
        // Removing the handler here pairs with OnEnable, so a disabled or destroyed manager
        // receives no further scene-load callbacks.
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void Start ()
	{

        // The saved choices are read only once, at start. An unsaved key reads as 0 and takes the
        // first branch.
        if (PlayerPrefs.GetInt(GameManager.soundEnabled) >= 0)
        {
            SetupSound.EnableSound(SetupSound.SoundType.VFX);
            print("Enable sound");
        }
        else
        {
            SetupSound.DisableSound(SetupSound.SoundType.VFX);
            print("Disable sound");
        }

        if (PlayerPrefs.GetInt(GameManager.musicEnabled) >= 0)
        {
            SetupSound.EnableSound(SetupSound.SoundType.Music);
            print("Enable music");
        }
        else
        {
            SetupSound.DisableSound(SetupSound.SoundType.Music);
            print("Disable music");
        }
    }

    void OnSceneLoaded (Scene scene, LoadSceneMode mode)
    {
        // Called for every loaded scene, additive loads included; it only logs.
        print("LOADED");
    }


}
