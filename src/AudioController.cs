/*
 * Gives every script static access to music, button sounds and the two saved volumes through
 * Instance, which Awake sets. Awake adds two AudioSources: one looping for music and one for
 * one-shot button sounds. It then reads the volumes from PlayerPrefs, which SaveVolumes writes
 * back on request. The ButtonSound overloads wrap GUI.Button and play the button sound only on a
 * press.
 */
using UnityEngine;

//Plays the music and the button sounds at the saved volumes
public class AudioController : MonoBehaviour
{
    public static AudioController Instance;

    public AudioClip ButtonsSound;

    public static float SoundVolume = 1f;

    private static float musicVolume = 1f;

    private AudioSource musicSource;
    private AudioSource soundSource;

    //Changing the volume changes the playing music
    public static float MusicVolume
    {
        get { return musicVolume; }
        set
        {
            musicVolume = value;
            // With no controller awake, only the stored value changes; the next PlayMusic applies
            // it.
            if (Instance != null)
                Instance.musicSource.volume = value;
        }
    }

    private void Awake()
    {
        Instance = this;
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
        // Both sources are made before LoadVolumes, because setting MusicVolume writes to
        // Instance.musicSource.
        soundSource = gameObject.AddComponent<AudioSource>();
        LoadVolumes();
    }

    public static void PlayMusic(AudioClip clip)
    {
        Instance.musicSource.clip = clip;
        Instance.musicSource.volume = MusicVolume;
        Instance.musicSource.Play();
    }

    public static void PlayButtonSound()
    {
        // The volume is read at each press, so a change to SoundVolume applies to the next button.
        Instance.soundSource.volume = SoundVolume;
        Instance.soundSource.PlayOneShot(Instance.ButtonsSound);
    }

    //Buttons that sound when pressed
    public static bool ButtonSound(Rect rect, string text)
    {
        return Sounded(GUI.Button(rect, text));
    }

    public static bool ButtonSound(Rect rect, string text, GUIStyle style)
    {
        return Sounded(GUI.Button(rect, text, style));
    }

    public static bool ButtonSound(Rect rect, Texture2D image)
    {
        return Sounded(GUI.Button(rect, image));
    }

    private static bool Sounded(bool pressed)
    {
        if (pressed)
            PlayButtonSound();

        return pressed;
    }

    public static void LoadVolumes()
    {
        // Missing keys give 1, so a first run plays at full volume.
        SoundVolume = PlayerPrefs.GetFloat("SoundVolume", 1f);
        MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1f);
    }

    public static void SaveVolumes()
    {
        PlayerPrefs.SetFloat("SoundVolume", SoundVolume);
        PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
    }
}
