/// <summary>
/// PlayerPrefs keys for the saved sound, music and graphics choices.
/// </summary>
public static class GameManager
{
    public const string soundEnabled = "soundEnabled";
    public const string musicEnabled = "musicEnabled";
    public const string graphicsLevelName = "graphicsLevel";
}
