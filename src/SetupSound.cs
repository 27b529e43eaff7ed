/*
 * DisableSound mutes the AudioSource beside each enabled instance of the given type, and
 * EnableSound unmutes it. Both the switches and the instance list are static, so they are shared
 * by all instances.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetupSound : MonoBehaviour {

    public enum SoundType
    {
        Music,
        VFX
    }

    public SoundType soundType;

    // The choices are kept, so a source enabled later gets them too.
    static readonly HashSet<SoundType> disabledTypes = new HashSet<SoundType>();
    /// <summary>
    /// Only enabled instances are listed, so EnableSound and DisableSound skip disabled ones until
    /// OnEnable reapplies.
    /// </summary>
    static readonly List<SetupSound> enabledSounds = new List<SetupSound>();

    void OnEnable()
    {
        enabledSounds.Add(this);
        Apply();
    }

    void OnDisable()
    {
        enabledSounds.Remove(this);
    }

    void Apply()
    {
        GetComponent<AudioSource>().mute = disabledTypes.Contains(soundType);
    }

    public static void EnableSound(SoundType type)
    {
        disabledTypes.Remove(type);
        enabledSounds.ForEach(s => s.Apply());
    }

    public static void DisableSound(SoundType type)
    {
        disabledTypes.Add(type);
        enabledSounds.ForEach(s => s.Apply());
    }
}
