using UnityEngine;

/// <summary>
/// Plays one-shot sounds for every scene. One instance survives scene loads, and duplicates are
/// destroyed. Sounds play only while the sound setting is on, scaled by the sound volume.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;
    public AudioClip[] Clips;//звуки по имени ("compl", "Hit")

    AudioSource source;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        source = GetComponent<AudioSource>();
    }

    public void Play(string name, float volume = 1f)
    {
        for (int i = 0; i < Clips.Length; i++)
        {
            if (Clips[i] != null && Clips[i].name == name)
            {
                Play(Clips[i], volume);
                return;
            }
        }
    }

    public void Play(AudioClip clip, float volume = 1f)
    {
        if (clip != null && UserSettings.SoundEnabled)
        {
            source.PlayOneShot(clip, volume * UserSettings.SoundVolume);
        }
    }
}
