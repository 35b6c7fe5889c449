/*
 * Wraps the AudioSource on the same object. It scales the inspector volume by the user's sound
 * volume and follows the sound on/off setting through UserSettings events. It supports a delayed
 * start, and with CustomLoop it replays a random LoopSounds clip on a timer. Update polls
 * NGameMenu, pausing while the menu shows pause, loss or win and resuming once it hides. Pause and
 * Resume share needToContinue, which records whether anything should restart.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CustomAudioSource : MonoBehaviour
{
    public float DelayedStart = 0;
    public bool AutoPlay = false;
    public bool DestroyOnEnd = false;
    public bool ForceSpartialBlend = true;
    public bool MuteOnPause = true;
    public bool MuteOnEnd = true;

    [Header("Loop")]
    public bool CustomLoop = false;
    public float LoopInterval = 0;
    public AudioClip[] LoopSounds;

    private AudioSource source;
    /// <summary>
    /// Captured once in Start from the inspector volume and never changed afterwards, so repeated
    /// volume events multiply the same base and do not compound.
    /// </summary>
    private float preferredVolume = 0;
    /// <summary>
    /// Set by Pause when a clip was playing or a start was pending, and cleared by Resume when it
    /// restarts.
    /// </summary>
    private bool needToContinue = false;

    void Start()
    {
        source = GetComponent<AudioSource>();

        if (source)
        {
            preferredVolume = source.volume;
            // The event fires only on a change, so the current user volume is applied once here.
            HandleSoundVolumeChanged();

            if (ForceSpartialBlend) source.spatialBlend = 1;

            if (AutoPlay)
            {
                if (DelayedStart > 0)
                {
                    // The source stays disabled until Play_Internal enables it after the delay.
                    source.enabled = false;
                    Invoke("Play_Internal", DelayedStart);
                }
                else
                {
                    Play_Internal();
                }
            }
            else
            {
                // Without AutoPlay the source stays disabled until Play is called.
                source.enabled = false;
            }
        }
        else
        {
            Destroy(this);
        }
    }

    void OnEnable()
    {
        // Subscribing on enable and unsubscribing on disable keeps the static UserSettings events
        // from calling this component while it is disabled.
        Subscribe();
    }

    void OnDisable()
    {
        Unsubscribe();
    }

    void Subscribe()
    {
        UserSettings.SoundVolumeChanged += HandleSoundVolumeChanged;
        UserSettings.SoundChanged += HandleSoundChanged;
    }

    void HandleSoundVolumeChanged()
    {
        // With an inspector volume of 0.8 and a SoundVolume of 0.5, the source volume becomes 0.4.
        source.volume = preferredVolume * UserSettings.SoundVolume;
    }

    void Unsubscribe()
    {
        UserSettings.SoundChanged -= HandleSoundChanged;
        UserSettings.SoundVolumeChanged -= HandleSoundVolumeChanged;
    }

    void HandleSoundChanged()
    {
        // Turning sound off disables the source, which stops it; turning it back on only enables
        // the source and does not replay it.
        source.enabled = UserSettings.SoundEnabled;
    }

    void Update()
    {
        if (NGameMenu.Instance)
        {
            if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Hide)
            {
                // Pause runs on every frame the menu stays in a matching state. After the first
                // call nothing is playing or pending, so later calls leave needToContinue
                // unchanged.
                if ((MuteOnPause && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause) ||
                    (MuteOnEnd && (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss || NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win)))
                {
                    Pause();
                }
            }
            else
            {
                if (needToContinue)
                {
                    // This runs once after the menu hides, because Resume clears needToContinue.
                    Resume();
                }
            }
        }
    }

    public void Play()
    {
        if (DelayedStart > 0)
        {
            Invoke("Play_Internal", DelayedStart);
        }
        else
        {
            Play_Internal();
        }
    }

    void Play_Internal()
    {
        if (UserSettings.SoundEnabled)
        {
            if(CustomLoop && LoopSounds.Length > 0)
            {
                // The integer Random.Range excludes its upper bound, so the index is always a
                // valid LoopSounds entry.
                source.clip = LoopSounds[UnityEngine.Random.Range(0, LoopSounds.Length)];
            }

            source.enabled = true;
            source.Play();
        }
        else
        {
            // With sound off nothing plays, but a CustomLoop still reschedules itself below.
            source.enabled = false;
        }

        // Play adds DelayedStart again, so with LoopInterval 2 and DelayedStart 1, clips start 3
        // seconds apart. That spacing is measured from each start, not from the clip's end.
        if(CustomLoop) Invoke("Play", LoopInterval);
        else if(DestroyOnEnd) Destroy(this.gameObject, source.clip.length + 1);
    }

    public void Stop()
    {
        // Cancelling both names stops a pending delayed start and the next loop restart.
        CancelInvoke("Play");
        CancelInvoke("Play_Internal");

        if (!source)
        {
            // Stop, Pause and Resume can be called before Start has fetched the source, so each
            // fetches it on demand.
            source = GetComponent<AudioSource>();
        }

        source.Stop();

        if(DestroyOnEnd) Destroy(this.gameObject);
    }

    public void Pause()
    {
        // A start still pending, after the delay or between loop clips, waits for Resume too.
        if (IsInvoking("Play") || IsInvoking("Play_Internal"))
        {
            needToContinue = true;
        }
        CancelInvoke("Play");
        CancelInvoke("Play_Internal");

        if (!source)
        {
            source = GetComponent<AudioSource>();
        }

        // needToContinue is set only if sound was playing or about to start, so Resume never
        // starts a sound that was stopped.
        if (source.isPlaying)
        {
            needToContinue = true;
        }

        source.Pause();
    }

    public void Resume()
    {
        if (!source)
        {
            source = GetComponent<AudioSource>();
        }

        if (needToContinue)
        {
            needToContinue = false;
            // The restart goes straight to Play_Internal without DelayedStart; with CustomLoop it
            // picks a new clip and schedules the next loop.
            Play_Internal();
        }
    }
}
