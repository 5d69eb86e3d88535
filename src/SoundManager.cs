using UnityEngine;

/// <summary>
/// One for the whole game: Awake keeps its object across scenes. Plays the music and the sounds,
/// and switches each of them on and off by its volume.
/// </summary>
public class SoundManager : MonoBehaviour {
    public static SoundManager Instance;
    public AudioSource musicSource;
    public AudioSource soundSource;
    public AudioClip[] musicClips;
    public AudioClip[] soundClips;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlayMusic(int clipID)
    {
        musicSource.clip = musicClips[clipID];
        musicSource.Play();
    }

    public void PlaySound(int clipID)
    {
        soundSource.PlayOneShot(soundClips[clipID]);
    }

    /// <summary>
    /// Returns 1 when the music is now on and 0 when it is off, the index of the HUD's sprite.
    /// </summary>
    public int ToggleMusicVolum()
    {
        musicSource.volume = isMusicOnOff() ? 0f : 1f;
        return isMusicOnOff() ? 1 : 0;
    }

    public int ToggleSoundVolum()
    {
        soundSource.volume = isSoundOnOff() ? 0f : 1f;
        return isSoundOnOff() ? 1 : 0;
    }

    public bool isMusicOnOff()
    {
        return musicSource.volume > 0f;
    }

    public bool isSoundOnOff()
    {
        return soundSource.volume > 0f;
    }
}
