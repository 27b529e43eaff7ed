/*
 * When enabled, hides every sibling along this object's chain of ancestors, then loads the scene
 * named by the loader asynchronously. Meanwhile it stretches ImageLoad horizontally to follow the
 * load progress. A second routine fills the same bar over a fixed time without loading anything.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class LoadSceneAsync : MonoBehaviour {

    public DelaySceneLoader loader;

    public Image ImageLoad;

    void OnEnable()
    {
        DisableAllRecursively(transform);
        StartCoroutine(launchLevel());
    }

    IEnumerator launchLevel()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(loader.GetSceneName());
        while (!asyncLoad.isDone)
        {
            // Clamped to at least 0.1 so the bar shows from the start: progress 0.05 gives width
            // scale 0.1, and progress 0.6 gives 0.6.
            ImageLoad.rectTransform.localScale = new Vector2(Mathf.Clamp(asyncLoad.progress, 0.1f, 1f), ImageLoad.rectTransform.localScale.y);
            yield return true;
        }
    }

    IEnumerator launchLevelFake()
    {
        // Fills over a fixed 5 seconds, so 2.5 s elapsed gives a scale of 0.5.
        float time = Time.time;
        float duration = 5;

        while ( (Time.time - time) <= duration)
        {
            float r = (Time.time - time) / duration;
            ImageLoad.rectTransform.localScale = new Vector2(Mathf.Clamp(r, 0.1f, 1f), ImageLoad.rectTransform.localScale.y);
            yield return true;
        }
    }

    /// <summary>
    /// Disables siblings of lastTr, then moves up one level, so only the branch leading to this
    /// object stays active. It stops at a parent with no parent, so top-level scene objects
    /// themselves are never disabled.
    /// </summary>
    void DisableAllRecursively(Transform lastTr)
    {
        Transform parent = lastTr.parent;
        if (parent == null) return ;

        for (int i = 0; i < parent.childCount; i++)
        {
            Transform tr = parent.GetChild(i);
            if (tr != lastTr)
            {
                tr.gameObject.SetActive(false);
            }
        }
        
        if (parent.parent != null)
            DisableAllRecursively(parent);
    }
}
