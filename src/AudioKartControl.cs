using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Plays a looping engine clip on this kart, pitches it from the car's speed, and mutes every
/// AudioSource on the object while the menu is in Pause, Win or Loss.
/// </summary>
public class AudioKartControl : MonoBehaviour
{
    public AudioClip SoundEngineKart;
    public float maxRolloffDistance;
    AudioSource SoundOnScene;
    bool _isStart;
    UnityStandardAssets.Vehicles.Car.CarController m_CarController;

    void Start()
    {
        m_CarController = GetComponent<UnityStandardAssets.Vehicles.Car.CarController>();
    }

    void Update()
    {
        CheckSound();

        float speed = m_CarController.speed;

        // At 1.2 or below, every AudioSource on this object is destroyed, not only the engine one,
        // and at 1.5 or more the engine sound starts again. Between 1.2 and 1.5 nothing changes.
        if (speed <= 1.2f && _isStart)
        {
            StopSound();
        }
        if (speed >= 1.5f && !_isStart)
        {
            StartSound();
        }
        if (speed >= 1.5f && _isStart)
        {
            // The pitch follows the share of top speed: ULerp(0.5, 1, speed / top) times 1.5, so
            // from 0.75 up to 1.5 at top speed. For example, half of top speed gives 1.125.
            float pitch = ULerp(0.5f, 1f, m_CarController.speed / m_CarController.m_Topspeed);    
            pitch = Mathf.Min(1f, pitch);
            SoundOnScene.pitch = pitch * 1.5f;
        }
    }

    /// <summary>
    /// Unclamped, so a value outside 0..1 extrapolates. For example, (1, 2, 3) gives 4.
    /// </summary>
    private static float ULerp(float from, float to, float value)
    {
        return (1.0f - value) * from + value * to;
    }

    private void CheckSound()
    {

           // Runs every frame, so muting follows the menu state and lifts as soon as the state
           // leaves Pause, Win and Loss.
           if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause || NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win
                || NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss)
           {
               foreach (AudioSource au in GetComponents<AudioSource>())
               {
                   au.mute = true;
               }
           }
           else
           {
               foreach (AudioSource au in GetComponents<AudioSource>())
               {
                   au.mute = false;
               }
           }
    }

    private void StartSound()
    {
        if (UserSettings.SoundEnabled)
        {
            m_CarController = GetComponent<UnityStandardAssets.Vehicles.Car.CarController>();
            SoundOnScene = SetUpEngineAudioSource(SoundEngineKart);

            _isStart = true;
        }
    }

    private void StopSound()
    {
        foreach (AudioSource obj in GetComponents<AudioSource>())
        {
            Destroy(obj);
        }
        _isStart = false;        
    }

    /// <summary>
    /// Each call adds a new AudioSource, so repeated calls stack sources on the object.
    /// </summary>
    private AudioSource SetUpEngineAudioSource(AudioClip clip)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;

        source.volume = 1f;
        source.loop = true;

        // This randomises the cars engine sounds without having to load in different sounds. 
        source.time = Random.Range(0f, clip.length);

        source.Play();

        source.minDistance = 5;
        source.maxDistance = maxRolloffDistance;
        // No Doppler shift, so speed alone sets the pitch.
        source.dopplerLevel = 0;

        return source;
    }
}
