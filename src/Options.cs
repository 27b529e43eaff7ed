/*
 * Holds sound, music and graphics choices in static fields shared by every instance. It loads them
 * from PlayerPrefs when enabled, saves them when disabled, and applies them through SetupSound and
 * QualitySettings. The UI callbacks change one field, apply it at once and redraw the window's
 * sprites, label colours and toggles. Flags are stored as 1 or -1, and any value at or above 0
 * reads as enabled, so a key that was never saved counts as on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour {

    public Toggle soundToggle;
    public Toggle musicToggle;
    public Image soundButton;
    public Image musicButton;

    public Sprite soundEnabledSprite;
    public Sprite soundDisabledSprite;
    public Sprite musicEnabledSprite;
    public Sprite musicDisabledSprite;

    [Space(10)]
    public Text graphicsLowText;
    public Text graphicsHighText;
    /// <summary>
    /// Quality indices passed to QualitySettings: graphicsLevel 1 maps to index 2, any other value
    /// to index 0.
    /// </summary>
    static int LOW_LEVEL_QUALITY = 0;
    static int HIGH_LEVEL_QUALITY = 2;

    [Space(10)]
    [Range(0, 1)]
    public float alpha = 0.5f;

    static int graphicsLevel;
    static bool musicEnabled = true;
    static bool soundEnabled = true;

    /// <summary>
    /// Only one Options instance runs at a time. Later ones destroy just this component, not their
    /// GameObject.
    /// </summary>
    static Options gotOne;

    // Use this for initialization
    void Awake ()
    {
        if (gotOne)
        {
            Destroy(this);
            return;
        }
        gotOne = this;

        // Loads saved values and redraws the window, then pushes them to audio and quality
        // straight away.
        OnOptionsWindowFocus(true);
        UpdateSettings();
    }

    private void OnEnable()
    {
        OnOptionsWindowFocus(true);
    }

    private void OnDisable()
    {
        OnOptionsWindowFocus(false);
    }

    public static void UpdateSettings()
    {
        if (musicEnabled == true)
            SetupSound.EnableSound(SetupSound.SoundType.Music);
        else
            SetupSound.DisableSound(SetupSound.SoundType.Music);

        if (soundEnabled == true)
            SetupSound.EnableSound(SetupSound.SoundType.VFX);
        else
            SetupSound.DisableSound(SetupSound.SoundType.VFX);


        // Only exactly 1 selects high quality; a saved 0 or any other number gives low.
        if (graphicsLevel == 1)
            QualitySettings.SetQualityLevel(HIGH_LEVEL_QUALITY);
        else
            QualitySettings.SetQualityLevel(LOW_LEVEL_QUALITY);
        
    }

    public static bool IsSoundEnabled()
    {
        // Reads PlayerPrefs directly rather than the static flags, so a change is only seen here
        // after OnDisable has saved it.
        return PlayerPrefs.GetInt(GameManager.soundEnabled) >= 0;
    }

    public static bool IsMusicEnabled()
    {
        return PlayerPrefs.GetInt(GameManager.musicEnabled) >= 0;
    }

    public void OnOptionsWindowFocus(bool focus)
    {
        if (focus)
        {
            // With no saved key, graphics defaults to 0, which is low.
            graphicsLevel = PlayerPrefs.GetInt(GameManager.graphicsLevelName, 0);
            musicEnabled = IntToBool(PlayerPrefs.GetInt(GameManager.musicEnabled));
            soundEnabled = IntToBool(PlayerPrefs.GetInt(GameManager.soundEnabled));
            
            UpdateWindow();
        }
        else
        {
            PlayerPrefs.SetInt(GameManager.graphicsLevelName, graphicsLevel);
            // Off is saved as -1, not 0, because IntToBool treats 0 as on.
            if (musicEnabled) PlayerPrefs.SetInt(GameManager.musicEnabled, 1); else PlayerPrefs.SetInt(GameManager.musicEnabled, -1);
            if (soundEnabled) PlayerPrefs.SetInt(GameManager.soundEnabled, 1); else PlayerPrefs.SetInt(GameManager.soundEnabled, -1);

            UpdateSettings();
        }
    }

    public void SetMusicState(bool state)
    {
        musicEnabled = state;
        UpdateSettings();
        UpdateWindow();
    }
    
    public void SetSoundState(bool state)
    {
        soundEnabled = state;
        UpdateSettings();
        UpdateWindow();
    }

    public void SetGraphicsLevel(string level)
    {
        // Matching ignores case, so "high" becomes level 1; any unknown string falls back to low.
        switch(level.ToUpper())
        {
            case "LOW":
                graphicsLevel = 0;
                break;
            case "HIGH":
                graphicsLevel = 1;
                break;
            default:
                graphicsLevel = 0;
                break;
        }
        UpdateSettings();
        UpdateWindow();
    }

    public void OpenLink(string link)
    {
        Application.OpenURL(link);
    }

    void UpdateWindow()
    {
        if(graphicsLevel == 1)
        {
            // High selected: Low is dimmed to alpha and High is fully opaque.
            graphicsLowText.color = new Color(1, 1, 1, alpha);
            graphicsHighText.color = new Color(1, 1, 1, 1);
        }
        else
        {
            graphicsLowText.color = new Color(1, 1, 1, 1);
            graphicsHighText.color = new Color(1, 1, 1, alpha);
        }

        if (soundEnabled)
            soundButton.sprite = soundEnabledSprite;
        else
            soundButton.sprite = soundDisabledSprite;

        if (musicEnabled)
            musicButton.sprite = musicEnabledSprite;
        else
            musicButton.sprite = musicDisabledSprite;

        // Toggles are set last so they mirror the flags even when state came from PlayerPrefs
        // rather than a click.
        soundToggle.isOn = soundEnabled;
        musicToggle.isOn = musicEnabled;
    }

    bool IntToBool(int value)
    {
        return value >= 0;
    }
}
