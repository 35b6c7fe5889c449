/*
 * Reads and writes the two sound settings straight through PlayerPrefs on every access, so nothing
 * is cached here; each setter saves at once and raises its event only when the stored value
 * actually changes, which is what lets listeners such as sound players react without polling.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's sound settings, kept in PlayerPrefs. Each change raises its event.
/// </summary>
public static class UserSettings
{
    const string KEY_SOUND = "soundenabled";
    const string KEY_SOUND_VOLUME = "soundvolume";

    public static event Action SoundChanged;
    public static event Action SoundVolumeChanged;

    /// <summary>
    /// On until the player turns it off.
    /// </summary>
    public static bool SoundEnabled
    {
        // A missing key reads as 1, so sound starts on; any stored value other than 1 counts as
        // off.
        get { return PlayerPrefs.GetInt(KEY_SOUND, 1) == 1; }
        set
        {
            if (SoundEnabled == value)
            {
                return;
            }
            PlayerPrefs.SetInt(KEY_SOUND, value ? 1 : 0);
            PlayerPrefs.Save();
            if (SoundChanged != null)
            {
                SoundChanged();
            }
        }
    }

    public static float SoundVolume
    {
        get { return PlayerPrefs.GetFloat(KEY_SOUND_VOLUME, 1f); }
        set
        {
            // Exact float comparison: only an identical value skips the save and the event.
            if (SoundVolume == value)
            {
                return;
            }
            PlayerPrefs.SetFloat(KEY_SOUND_VOLUME, value);
            PlayerPrefs.Save();
            if (SoundVolumeChanged != null)
            {
                SoundVolumeChanged();
            }
        }
    }
}
