/*
 * Holds the scene name that World sets and GetSceneName returns.
 */
using UnityEngine;

public class DelaySceneLoader : MonoBehaviour {

    public string sceneName;

    public string GetSceneName()
    {
        return sceneName;
    }
}
