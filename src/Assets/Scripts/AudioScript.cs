/*
 * Plays sound effects and background music through two audio sources, and keeps both volumes in
 * PlayerPrefs so they persist. Awake publishes the component as a static instance for other
 * scripts.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour
{
    public static AudioScript instance;

    [SerializeField]
    private AudioSource sfxSource;
    [SerializeField]
    private AudioSource musicSource;
    [SerializeField]
    private AudioClip[] sounds;
    [SerializeField]
    private AudioClip menuForward;
    [SerializeField]
    private AudioClip stars;
    [SerializeField]
    private AudioClip endStar;

    public float CurrentSfxVolume
    {
        // Gives full volume, 1, until a value is saved.
        get { return PlayerPrefs.GetFloat("sfxVolume", 1); }
        set
        {
            PlayerPrefs.SetFloat("sfxVolume", value);
            PlayerPrefs.Save();
        }
    }

    public float CurrentMusicVolume
    {
        get { return PlayerPrefs.GetFloat("musicVolume", 1); }
        set
        {
            PlayerPrefs.SetFloat("musicVolume", value);
            PlayerPrefs.Save();
            // Music already playing is changed at once; effect volume needs no such step because
            // it is read on every PlayOneShot.
            musicSource.volume = value;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        musicSource.volume = CurrentMusicVolume;
        musicSource.Play();
    }

    public void PlaySound(int sound)
    {
        // sound must index the sounds array.
        sfxSource.PlayOneShot(sounds[sound], CurrentSfxVolume);
    }

    public void PlayMenuForward()
    {
        sfxSource.PlayOneShot(menuForward, CurrentSfxVolume);
    }

    public void StartStars()
    {
        sfxSource.PlayOneShot(stars, CurrentSfxVolume);
    }

    public void PlayEndStar()
    {
        sfxSource.PlayOneShot(endStar, CurrentSfxVolume);
    }
}
