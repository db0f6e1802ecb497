/*
 * Central audio switchboard reached through the static Instance, which is assigned only in Start.
 * It caches the sound and music flags from PlayerPrefs, both defaulting to on. It plays, stops or
 * picks random effects only while sound is on, and starts the music at load if music is enabled.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;

    public AudioSource clickSound;
    public AudioSource winSound;
    public AudioSource drinkSound;
    public AudioSource magicSound;
    public AudioSource[] characterDeathSounds;
    public AudioSource[] largeMonsterDeathSounds;
    public AudioSource[] smallMonsterDeathSounds;
    public AudioSource music;
    private bool musicEnabled;
    private bool soundEnabled = true;
    // Use this for initialization
    void Start()
    {
        Instance = this;
        UpdateSettings();
        if (musicEnabled)
        {
            music.Play();
        }
    }

    public void PlaySound(AudioSource sound)
    {
        if (soundEnabled)
        {
            sound.Play();
        }
    }
    public void PlayRandomSound(AudioSource[] sounds)
    {
        if (soundEnabled)
        {
            // The upper bound is exclusive, so with three sounds rand is 0, 1 or 2.
            int rand = Random.Range(0, sounds.Length);
            sounds[rand].Play();
        }
    }
    public void StopSound(AudioSource sound)
    {
        if (soundEnabled)
        {
            sound.Stop();
        }
    }

    public void UpdateSettings()
    {
        soundEnabled = PlayerPrefs.GetInt("sound", 1) == 1;
        musicEnabled= PlayerPrefs.GetInt("music", 1) == 1;
    }
}
